/*
 * Drives the home, map and salon scenes through MenuManager and Menu. The tests check what can be
 * observed from outside: texts, active flags, PlayerPrefs, scene names, animator states, and
 * console lines that report calls to the ad bridge. Console output is captured with Game.Output
 * around the frames in which a call is expected. Time moves only through Host.RunFrame and
 * RunFrames at 0.02 s a frame, so 50 frames are one second of game time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    const string Dialog = "PopUps/PopUpDialog";
    const string Message = "PopUps/PopUpMessage";

    static Menu Menu(GameObject canvas, string path)
    {
        return canvas.transform.Find(path).GetComponent<Menu>();
    }

    [Fact]
    public void TheHomeScreenRenamesHidesAsksForFeedsAndResetsTheStartCounter()
    {
        Game.Reset();
        PlayerPrefs.SetInt("GirlsGenerated", 1);
        PlayerPrefs.SetInt("appStartedNumber", 6);
        GameObject canvas = null;
        string output = Game.Output(() => canvas = Game.Load("HomeScene"));

        Assert.Equal("艾拉公主", Game.Text(canvas, "Girl1/Name"));
        Assert.Equal("露露公主", Game.Text(canvas, "Girl2/Name"));
        Assert.Equal("丽丽公主", Game.Text(canvas, "Girl3/Name"));
        Assert.Equal("选择你的公主！", Game.Text(canvas, "Title"));
        Assert.Equal("算了", Game.Text(canvas, Dialog + "/AnimationHolder/Body/ButtonsHolder/ButtonNo/Text"));
        Assert.False(canvas.transform.Find("yjfk").gameObject.activeSelf);
        Assert.False(canvas.transform.Find("yszc").gameObject.activeSelf);
        Assert.Contains("MyGet.callFeeds 1", output);
        // GirlsGenerated is deleted at home start. With appStartedNumber at 6, the counter goes
        // back to 0, both in PlayerPrefs and in Rate's static copy.
        Assert.False(PlayerPrefs.HasKey("GirlsGenerated"));
        Assert.True(SoundManager.Instance.nameOfGameSound.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("appStartedNumber"));
        Assert.Equal(0, Rate.appStartedNumber);
    }

    [Fact]
    public void TheStartCounterIsLeftBelowSixOrOnceRated()
    {
        Game.Reset();
        PlayerPrefs.SetInt("appStartedNumber", 5);
        Game.Load("HomeScene");
        Assert.Equal(5, PlayerPrefs.GetInt("appStartedNumber"));

        Game.Reset();
        PlayerPrefs.SetInt("alreadyRated", 1);
        PlayerPrefs.SetInt("appStartedNumber", 6);
        Game.Load("HomeScene");
        Assert.Equal(1, Rate.alreadyRated);
        Assert.Equal(6, PlayerPrefs.GetInt("appStartedNumber"));
    }

    [Fact]
    public void OtherScenesAskForTheSecondFeeds()
    {
        Game.Reset();
        Assert.Contains("MyGet.callFeeds 2", Game.Output(() => Game.Load("MapScene")));
    }

    [Fact]
    public void MenusAndPopUpsOpenAndClose()
    {
        GameObject canvas = Game.Open("HomeScene");
        MenuManager menus = canvas.GetComponent<MenuManager>();
        GameObject dialog = canvas.transform.Find(Dialog).gameObject;
        GameObject message = canvas.transform.Find(Message).gameObject;

        // ShowMenu of a second menu deactivates the first and leaves only the second open.
        menus.ShowMenu(dialog);
        menus.ShowMenu(message);
        Assert.False(dialog.activeSelf);
        Assert.False(Menu(canvas, Dialog).IsOpen);
        Assert.True(Menu(canvas, Message).IsOpen);
        menus.CloseMenu(message);
        Assert.False(message.activeSelf);

        // ClosePopUpMenu clears IsOpen at once, but the object stays active for a while. After 50
        // frames (1.0 s) it is still active. After 15 more frames (1.3 s in all) it is gone, so it
        // is deactivated between those two times.
        menus.ShowPopUpMenu(message);
        menus.ClosePopUpMenu(message);
        Assert.False(Menu(canvas, Message).IsOpen);
        Host.RunFrames(50, .02f);
        Assert.True(message.activeSelf);
        Host.RunFrames(15, .02f);
        Assert.False(message.activeSelf);

        menus.EnableObject(canvas.transform.Find("yjfk").gameObject);
        Assert.True(canvas.transform.Find("yjfk").gameObject.activeSelf);
        menus.DisableObject(canvas.transform.Find("yjfk").gameObject);
        Assert.False(canvas.transform.Find("yjfk").gameObject.activeSelf);

        menus.StartLoading();
        Assert.True(canvas.transform.Find("LoadingMenu").gameObject.activeSelf);
        Assert.Equal("Arriving", canvas.transform.Find("LoadingMenu/AnimationHolder").GetComponent<Animator>().playedState);
    }

    [Fact]
    public void TheDialogsYesRunsItsActionThenCloses()
    {
        GameObject canvas = Game.Open("HomeScene");
        MenuManager menus = canvas.GetComponent<MenuManager>();
        int yes = 0;
        menus.ShowPopUpDialog("Quit", "Sure?", () => yes++);
        menus.ShowPopUpDialog("免费解锁", "Unlock?", () => yes += 10);
        Assert.Equal("观看视频免费解锁", Game.Text(canvas, Dialog + "/AnimationHolder/Body/HeaderHolder/TextHeader"));
        Assert.Equal("Unlock?", Game.Text(canvas, Dialog + "/AnimationHolder/Body/ContentHolder/TextBG/TextHeader"));
        Game.Click(canvas, Dialog + "/AnimationHolder/Body/ButtonsHolder/ButtonYes");
        Assert.Equal(10, yes);
        Assert.False(Menu(canvas, Dialog).IsOpen);

        menus.ShowPopUpDialog("Quit", "Sure?", () => yes++);
        Assert.Equal("Quit", Game.Text(canvas, Dialog + "/AnimationHolder/Body/HeaderHolder/TextHeader"));
        Game.Click(canvas, Dialog + "/AnimationHolder/Body/ButtonsHolder/ButtonNo");
        Assert.False(Menu(canvas, Dialog).IsOpen);
        Assert.Equal(10, yes);
    }

    [Fact]
    public void MessageTextsLandWhereTheCodeWritesThem()
    {
        GameObject canvas = Game.Open("HomeScene");
        MenuManager menus = canvas.GetComponent<MenuManager>();
        menus.ShowPopUpMessage("Title", "Body");
        Assert.Equal("Title", Game.Text(canvas, Message + "/AnimationHolder/Body/HeaderHolder/TextHeader"));
        Assert.Equal("Body", Game.Text(canvas, Message + "/AnimationHolder/Body/ContentHolder/TextBG/TextHeader"));
        Assert.True(Menu(canvas, Message).IsOpen);

        menus.ShowPopUpDialogTitleText("Dialog title");
        menus.ShowPopUpMessageCustomMessageText("Custom");
        Assert.Equal("Dialog title", Game.Text(canvas, Message + "/AnimationHolder/Body/HeaderHolder/TextHeader"));
        Assert.Equal("Custom", Game.Text(canvas, Message + "/AnimationHolder/Body/ContentHolder/TextBG/TextMessage"));
    }

    [Fact]
    public void ScenesChangeByName()
    {
        GameObject canvas = Game.Open("HomeScene");
        MenuManager menus = canvas.GetComponent<MenuManager>();
        // An empty name and an unknown name both leave HomeScene loaded after the frame. A known
        // name is applied after one frame.
        menus.LoadScene("");
        menus.LoadScene("NoSuchScene");
        Host.RunFrame(.02f);
        Assert.Equal("HomeScene", Application.loadedLevelName);
        menus.LoadScene("MapScene");
        Host.RunFrame(.02f);
        Assert.Equal("MapScene", SceneManager.GetActiveScene().name);
        // The MenuManager is fetched again because the map scene brings its own Canvas.
        menus = GameObject.Find("Canvas").GetComponent<MenuManager>();
        menus.LoadSceneAsync("MakeUpSalon");
        Host.RunFrame(.02f);
        Assert.Equal("MakeUpSalon", Application.loadedLevelName);

        menus.OpenUrl("https://example.org/privacy");
        Assert.Equal("https://example.org/privacy", Application.lastOpenedURL);
        // Index 1 maps to JewelryType.Tiara.
        menus.SetJewelryType(1);
        Assert.Equal(JewelryType.Tiara, JewelryMakerManager.chosenJewelryType);
    }

    [Fact]
    public void ATransitionShowsItsOverlayAndTheInterstitialEverySecondTime()
    {
        GameObject canvas = Game.Open("HomeScene");
        // The counters are zeroed for each interstitial id, 2 and then 3. Each id then gets two
        // transitions, and only the second one prints showAd. The overlay is active at once. After
        // 30 frames (0.6 s) the old canvas is still in place. After 41 more (1.42 s in all) the
        // map is loaded and a new Canvas exists. The scene change therefore lands between those
        // times, and the ad is printed within the first 0.6 s.
        foreach (int id in new[] { 2, 3 })
        {
            GlobalVariables.mapIntersttiialTimesCalled = GlobalVariables.checkInterstitalTimesCalled = 0;
            for (int time = 1; time <= 2; time++)
            {
                MenuManager menus = canvas.GetComponent<MenuManager>();
                menus.SetInterstitialToLoad(id);
                menus.LoadSceneWithTransition("MapScene");
                Assert.True(canvas.transform.Find("Transition").gameObject.activeSelf);
                string output = Game.Output(() => Host.RunFrames(30, .02f));
                Assert.Equal(time == 2, output.Contains("MyGet.showAd"));
                Assert.True(GameObject.Find("Canvas") == canvas);
                Host.RunFrames(41, .02f);
                Assert.Equal("MapScene", Application.loadedLevelName);
                Assert.False(GameObject.Find("Canvas") == canvas);
                // The next transition starts from the new scene's canvas.
                canvas = GameObject.Find("Canvas");
            }
        }
        // Without an interstitial asked for, none is shown.
        canvas.GetComponent<MenuManager>().LoadSceneWithTransition("HomeScene");
        // 71 frames cover the whole transition, as in the loop above.
        Assert.DoesNotContain("MyGet.showAd", Game.Output(() => Host.RunFrames(71, .02f)));
        Assert.Equal("HomeScene", Application.loadedLevelName);
    }

    [Fact]
    public void TheBackKeyOnTheMapGoesHome()
    {
        GameObject home = Game.Open("HomeScene");
        Host.PressKey("escape");
        Host.RunFrame(.02f);
        Assert.True(home == GameObject.Find("Canvas"));

        Game.Load("MapScene");
        Host.PressKey("escape");
        Host.RunFrame(.02f);
        Assert.Equal("HomeScene", Application.loadedLevelName);
    }
}
