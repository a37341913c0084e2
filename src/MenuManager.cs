/*
 * Drives each scene's UI. It tracks the open full-screen menu and pop-up, opens and closes them
 * through Menu.IsOpen, plays sounds when a SoundManager exists, and loads scenes either directly
 * or behind a transition. Start hides the listed objects. In HomeScene, Start also sets labels,
 * clears a saved key and updates the rate-prompt launch counter. Pop-ups are reached by fixed
 * child paths under PopUps, so renaming those children breaks the lookups. A transition shows the
 * Transition object and, for ids 2 and 3, may show an interstitial on every second call before
 * loading the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Events;

public class MenuManager : MonoBehaviour
{

    /// <summary>
    /// Only one full-screen menu is tracked, and ShowMenu closes it before opening the next.
    /// </summary>
    public Menu currentMenu;
    /// <summary>
    /// Set by ShowPopUpMenu; closing a pop-up does not clear it.
    /// </summary>
    public Menu currentPopUpMenu;
    /// <summary>
    /// Switched off once in Start; a null array is skipped, but every element must be assigned.
    /// </summary>
    public GameObject[] disabledObjects;

    private GameObject ratePopUp;

    private GameObject crossPromotionInterstitial;

	/// <summary>
	/// Static, so the value is shared across scenes; Start sets it false at its end.
	/// </summary>
	[HideInInspector]
	public static bool appJustStarted = true;

	[HideInInspector]
	public bool showInterstitialOnTranstion = false;

	/// <summary>
	/// Picks which counter gates an interstitial in the transition coroutine: 2 and 3 are handled
	/// and reset to -1 after use, and any other value shows nothing.
	/// </summary>
	public int interstitialId;

    void Start()
    {
        if(Application.loadedLevelName == "HomeScene"){
            ratePopUp = GameObject.Find("PopUps/PopUpRate");
			// Removes the saved GirlsGenerated entry each time HomeScene starts.
			PlayerPrefs.DeleteKey("GirlsGenerated");
			PlayerPrefs.Save();

            PlaySound("GameName");

        }
        if(disabledObjects != null)
        {
            for (int i = 0; i < disabledObjects.Length; i++)
            {
                disabledObjects[i].SetActive(false);
            }
        }

        // Util.showys gets 2 outside the home scene and 1 inside it.
        if(Application.loadedLevelName!="HomeScene"){
            Util.showys(2);
        }
        if(Application.loadedLevelName=="HomeScene"){
            // GameObject.Find only returns active objects, so these named objects must be active
            // when Start runs.
            Util.setTxt(GameObject.Find("Girl2").transform,"洛洛","露露公主");
            Util.setTxt(GameObject.Find("Girl1").transform,"啦啦","艾拉公主");
            Util.setTxt(GameObject.Find("Girl3").transform,"莉莉","丽丽公主");
             Util.setTxt(base.transform, "选择你的女孩！", "选择你的公主！");
             // These two objects are looked up by name and hidden, so they too must be active at
             // this point.
             GameObject.Find("yjfk").SetActive(false);
             GameObject.Find("yszc").SetActive(false);
             Util.showys(1);

            // A missing key defaults to 0, meaning not rated, and that is the only case that
            // touches the launch counter.
            if (PlayerPrefs.HasKey("alreadyRated"))
                Rate.alreadyRated = PlayerPrefs.GetInt("alreadyRated");
            else
                Rate.alreadyRated = 0;

            if (Rate.alreadyRated == 0)
            {
                Rate.appStartedNumber = PlayerPrefs.GetInt("appStartedNumber");
                Util.d("appStartedNumber " + Rate.appStartedNumber);

                // When the stored count reaches 6, it is reset to 0 and saved; for example, a
                // stored 7 also resets.
                if (Rate.appStartedNumber >= 6)
                {
                    Rate.appStartedNumber = 0;
                    PlayerPrefs.SetInt("appStartedNumber", Rate.appStartedNumber);
                    PlayerPrefs.Save();
                }
            }
        }
        // Runs in every scene, not only HomeScene, so each scene's MenuManager looks up this
        // ButtonNo child.
        Util.setTxt(transform.Find(
             "PopUps/PopUpDialog/AnimationHolder/Body/ButtonsHolder/ButtonNo"), "不", "算了");
		appJustStarted = false;
    }

	/// <summary>
	/// The sound helpers do nothing when there is no SoundManager instance, so menus still work in
	/// scenes without one.
	/// </summary>
	public void PlaySound(string soundName)
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlaySound(soundName);
        }
    }

     public void StopSound(string soundName)
    {
		Debug.Log("STOP " + soundName);
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.StopSound(soundName);
        }
    }

    public void PlayButtonClick()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_ButtonClick();
        }
    }

    public void MuteUnmute()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.MuteUnmute();
        }
    } 

    /// <summary>
    /// Only switches the object when its state differs; null is ignored.
    /// </summary>
    public void EnableObject(GameObject gameObject)
    {
        if (gameObject != null)
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
        }
    }

    public void DisableObject(GameObject gameObject)
    {
		Debug.Log("Disable Object");
        if (gameObject != null)
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Empty names are logged and skipped, and exceptions from the load are caught and logged
    /// instead of propagating.
    /// </summary>
    public void LoadScene(string levelName)
    {
        if (levelName != "")
        {
            try
            {
                Util.d("Load:" + levelName);
                Application.LoadLevel(levelName);
            }
            catch (Exception e)
            {
                Util.d("Can't load scene: " + e.Message);
            }
        }
        else
        {
            Util.d("Can't load scene: Level name to set");
        }
    }

    /// <summary>
    /// Uses the same empty-name check as LoadScene, but exceptions are caught without a log and the
    /// returned async operation is not kept.
    /// </summary>
    public void LoadSceneAsync(string levelName)
    {
        if (levelName != "")
        {
            try
            {
                Util.d("LoadSceneAsync:" + levelName);
                Application.LoadLevelAsync(levelName);
            }
            catch (Exception)
            {

            }
        }
    }

    /// <summary>
    /// The previous menu is closed and deactivated first. The new one is activated before IsOpen is
    /// set, because activation runs Menu.Awake, which caches the Animator that IsOpen uses. The
    /// object must carry a Menu component.
    /// </summary>
    public void ShowMenu(GameObject menu)
    {
        if (currentMenu != null)
        {
            currentMenu.IsOpen = false;
            currentMenu.gameObject.SetActive(false);
        }

        currentMenu = menu.GetComponent<Menu>();
        menu.gameObject.SetActive(true);
        currentMenu.IsOpen = true;

        Util.d("ShowMenu");
    }

    /// <summary>
    /// Unlike ClosePopUpMenu, this deactivates at once, with no wait for the closing animation.
    /// </summary>
    public void CloseMenu(GameObject menu)
    {
        if (menu != null)
        {
            Menu m = menu.GetComponent<Menu>();
            m.IsOpen = false;
            menu.SetActive(false);
            Util.d("CloseMenu");
        }
    }

    // Pop Up Menus
    public void ShowPopUpMenu(GameObject menu)
    {
        // Activate first so the Menu's Awake has cached its Animator before IsOpen is set.
        menu.gameObject.SetActive(true);
        currentPopUpMenu = menu.GetComponent<Menu>();
        currentPopUpMenu.IsOpen = true;
    }

    public void ClosePopUpMenu(GameObject menu)
    {
        // Started by name, so the coroutine takes one argument and can be stopped with the string
        // "HidePopUp".
        StartCoroutine("HidePopUp", menu);
    }

    IEnumerator HidePopUp(GameObject menu)
    {
        Menu m = menu.GetComponent<Menu>();
        m.IsOpen = false;

        // The 1.2 s wait lets the closing animation run; deactivating earlier would stop the
        // Animator mid-animation.
        yield return new WaitForSeconds(1.2f);

        menu.SetActive(false);
    }

    public void ShowMessage(string message)
    {
        Debug.Log(message);

    }

    public void ShowPopUpMessage(string messageTitleText, string messageText)
    {
        // The message body goes to the TextHeader child under TextBG, which is separate from the
        // header's TextHeader.
        transform.Find("PopUps/PopUpMessage/AnimationHolder/Body/HeaderHolder/TextHeader").GetComponent<Text>().text = messageTitleText;
        transform.Find("PopUps/PopUpMessage/AnimationHolder/Body/ContentHolder/TextBG/TextHeader").GetComponent<Text>().text = messageText;
        ShowPopUpMenu(transform.Find("PopUps/PopUpMessage").gameObject);
    }

    /// <summary>
    /// Sets the popup message title text.
    /// </summary>
    /// <param name="messageTitleText">Message title text.</param>
	public void ShowPopUpMessageTitleText(string messageTitleText)
    {
        transform.Find("PopUps/PopUpMessage/AnimationHolder/Body/HeaderHolder/TextHeader").GetComponent<Text>().text = messageTitleText;
    }

    /// <summary>
    /// Shows the popup message with a custom message text.
    /// </summary>
    /// <param name="messageText">Message text.</param>
	public void ShowPopUpMessageCustomMessageText(string messageText)
    {
        transform.Find("PopUps/PopUpMessage/AnimationHolder/Body/ContentHolder/TextBG/TextMessage").GetComponent<Text>().text = messageText;
        ShowPopUpMenu(transform.Find("PopUps/PopUpMessage").gameObject);
    }

    /// <summary>
    /// Shows the pop up dialog.
    /// </summary>
    /// <param name="dialogTitleText">Dialog title text</param>
    /// <param name="dialogMessageText">Dialog message text</param>
    /// <param name="yesAction">Yes action - the action needed to be triggered if the Yes button was pressed</param>
    public void ShowPopUpDialog(string dialogTitleText, string dialogMessageText, UnityAction yesAction)
    {
        // One exact title string is swapped for a longer one; every other title is shown
        // unchanged.
        if(dialogTitleText == "免费解锁"){
            dialogTitleText = "观看视频免费解锁";
        }
        transform.Find("PopUps/PopUpDialog/AnimationHolder/Body/HeaderHolder/TextHeader").GetComponent<Text>().text = dialogTitleText;
        transform.Find("PopUps/PopUpDialog/AnimationHolder/Body/ContentHolder/TextBG/TextHeader").GetComponent<Text>().text = dialogMessageText;
        // Clearing listeners first stops yes actions from earlier dialogs from firing again. The
        // caller's action is added before the close listener, so it runs first.
        transform.Find("PopUps/PopUpDialog/AnimationHolder/Body/ButtonsHolder/ButtonYes").GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("PopUps/PopUpDialog/AnimationHolder/Body/ButtonsHolder/ButtonYes").GetComponent<Button>().onClick.AddListener(yesAction);
        transform.Find("PopUps/PopUpDialog/AnimationHolder/Body/ButtonsHolder/ButtonYes").GetComponent<Button>().onClick.AddListener(() => ClosePopUpMenu(transform.Find("PopUps/PopUpDialog").gameObject));
        ShowPopUpMenu(transform.Find("PopUps/PopUpDialog").gameObject);
    }

    /// <summary>
    /// Sets the popup message title text.
    /// </summary>
    /// <param name="dialogTitleText">Dialog title text.</param>
    public void ShowPopUpDialogTitleText(string dialogTitleText)
    {
        transform.Find("PopUps/PopUpMessage/AnimationHolder/Body/HeaderHolder/TextHeader").GetComponent<Text>().text = dialogTitleText;
    }

    /// <summary>
    /// Shows the popup message with a custom message text.
    /// </summary>
    /// <param name="dialogMessageText">Message text.</param>
    public void ShowPopUpDialogCustomMessageText(string dialogMessageText)
    {
        transform.Find("PopUps/PopUpMessage/AnimationHolder/Body/ContentHolder/TextBG/TextMessage").GetComponent<Text>().text = dialogMessageText;
        ShowPopUpMenu(transform.Find("PopUps/PopUpMessage").gameObject);
    }

    // used when initial load
    public void StartLoading()
    {
        // Activates LoadingMenu and plays its Arriving state straight away.
        transform.Find("LoadingMenu").gameObject.SetActive(true);
        transform.Find("LoadingMenu/AnimationHolder").GetComponent<Animator>().Play("Arriving");
    }

    //****************************************TRANZITIE************************************


    public void LoadSceneWithTransition(string scene)
    {
        StartCoroutine(LoadSceneWithTransitionCoroutine(scene));
    }

	/// <summary>
	/// Sets the id that the next LoadSceneWithTransition reads.
	/// </summary>
	public void SetInterstitialToLoad(int ID)
	{
		showInterstitialOnTranstion = true;
		interstitialId = ID;
	}


    IEnumerator LoadSceneWithTransitionCoroutine(string scene)
    {
        // The Transition overlay is shown first, and the scene loads 1.2 s later: 0.4 s before the
        // ad check and 0.8 s after it.
        transform.Find("Transition").gameObject.SetActive(true);

		yield return new WaitForSeconds(0.4f);


		if(interstitialId == 2)
		{
			// Pre-increment, then modulo. A counter going 0 to 1 shows nothing and 1 to 2 shows an
			// interstitial, so ads come on every second transition with id 2.
			if(++GlobalVariables.mapIntersttiialTimesCalled % 2 == 0)
			{
				// Show interstitial
				AdManagerAndriod.showIns();
			}

			print("INS");
			// Resetting to -1 makes the id apply to a single transition.
			interstitialId = -1;
			
		}
		else if (interstitialId == 3)
		{
			// Follows the same every-second-call rule as id 2, with its own counter.
			if(++GlobalVariables.checkInterstitalTimesCalled % 2 == 0)
			{
				// Show interstitial
				AdManagerAndriod.showIns();
			}

			print("INS");
			interstitialId = -1;

		}

		yield return new WaitForSeconds(0.8f);
        // Loads through SceneManager, whereas LoadScene uses Application.LoadLevel.
        SceneManager.LoadScene(scene);
    }


    public void SetJewelryType(int type)
    {
        // The cast accepts any int without checking it against the JewelryType values.
        JewelryMakerManager.chosenJewelryType = (JewelryType)type;
    }




    /// <summary>
    /// Closes the dialog pop-up with the same delayed hide as ClosePopUpMenu.
    /// </summary>
    void jb(){
           ClosePopUpMenu(transform.Find("PopUps/PopUpDialog").gameObject);
    }

    public void OpenUrl(string url) {
        Application.OpenURL(url);
    }
}
