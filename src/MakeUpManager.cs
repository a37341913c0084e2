/*
 * Drives a makeup screen. On start it finds the character's face parts under the Canvas, applies
 * the selected character's defaults, rebuilds saved jewelry and then lays saved makeup from
 * PlayerPrefs on top. Each Open...Category method empties one shared item scroll and refills it
 * with buttons built from the cloned MakeUpData lists. It also wires the scroll's Reset button to
 * that category's Default method and plays the scroll's open animation. Clicking an unlocked item
 * applies it through a Change method and saves its list index under a fixed key, which
 * LoadMakeUpFromPrefs reads on the next start. Clicking a locked item records an unlock request
 * and opens a pop-up whose confirm callback asks for a video ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MakeUpManager : MonoBehaviour
{
	[Header("SO Data")]
	public MakeUpData data;
	public JewelryData jewelryData;
	/// <summary>
	/// Not cloned, unlike data. Every Default method reads characters[selectedGirlIndex], so the
	/// index must be valid before Start runs.
	/// </summary>
	public GirlsData girlsData;

	/// <summary>
	/// Face and jewelry slots. Any slot left empty in the inspector is filled in Start by a fixed
	/// path under the Canvas.
	/// </summary>
	public GameObject hair;
	public GameObject leftEyeShadow, rightEyeShadow;
	/// <summary>
	/// The Top eyelash type uses the EyeLash pair and every other type uses the EyeLash2 pair. The
	/// code keeps exactly one pair active.
	/// </summary>
	public GameObject leftEyeLash, rightEyeLash, leftEyeLash2, rightEyeLash2;
	public GameObject blush;
	public GameObject lipstick;
	public GameObject eyeLeft, eyeRight;
	public GameObject eyeBrowLeft, eyeBrowRight;
	public GameObject earringLeft, earringRight;
	public GameObject tiara, necklace;

	[Header("Prefabs")]
	public GameObject hairsItem;
	public GameObject lipstickItem;
	public GameObject eyeShadowAndBlushItem;
	public GameObject mascaraItem;

	/// <summary>
	/// Content transform of the item scroll. Its parent's parent is the panel that holds the Reset
	/// button and the open/close Animator.
	/// </summary>
	private Transform itemsScroll;

	private GameObject canvas;

	/// <summary>
	/// Overlay Image used by Morphing to fade out the previous hair sprite while the new one fades
	/// in on hair.
	/// </summary>
	public GameObject hairMorph;
	/// <summary>
	/// Handle to the running hair morph, kept so ChangeHair can stop it before starting another one
	/// on the same two images.
	/// </summary>
	private Coroutine coroutine;

	/// <summary>
	/// Shown whenever an unlocked item is applied. Nothing in this class hides it again.
	/// </summary>
	private GameObject checkButton;
	private void Start()
	{
		// Instantiate on a ScriptableObject returns a copy, so LoadDataFromPrefs and any unlock
		// changes stay in this scene's copy.
		data = Instantiate(data);

		girlsData.LoadDataFromPrefs();
		data.LoadDataFromPrefs();

		canvas = GameObject.Find("Canvas");

		// Each lookup runs only when the field is still null, so references set in the inspector
		// win. If a path is not found, Find returns null and .gameObject throws.
		if (hair == null)
		{
			hair = canvas.transform.Find("GirlHolder/PrincessFinalMakeUp/AnimationHolder/Legs/Body/Neck/Head/HairFront").gameObject;
		}
		if (leftEyeShadow == null)
		{
			leftEyeShadow = canvas.transform.Find("GirlHolder/PrincessFinalMakeUp/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeShadow").gameObject;
		}
		if (rightEyeShadow == null)
		{
			rightEyeShadow = canvas.transform.Find("GirlHolder/PrincessFinalMakeUp/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeShadow").gameObject;
		}
		if (leftEyeLash == null)
		{
			leftEyeLash = canvas.transform.Find("GirlHolder/PrincessFinalMakeUp/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeLashesAndLiner/EyeLash").gameObject;
		}
		if (rightEyeLash == null)
		{
			rightEyeLash = canvas.transform.Find("GirlHolder/PrincessFinalMakeUp/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeOpenRight/EyeLashesAndLiner/EyeLash").gameObject;
		}
		if (eyeLeft == null)
		{
			eyeLeft = canvas.transform.Find("GirlHolder/PrincessFinalMakeUp/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeOutlineLeft").gameObject;
		}
		if (eyeRight == null)
		{
			eyeRight = canvas.transform.Find("GirlHolder/PrincessFinalMakeUp/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeOpenRight/EyeOutlineRight").gameObject;
		}
		if (leftEyeLash2 == null)
		{
			leftEyeLash2 = canvas.transform.Find("GirlHolder/PrincessFinalMakeUp/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeLashesAndLiner/EyeLash2").gameObject;
		}
		if (rightEyeLash2 == null)
		{
			rightEyeLash2 = canvas.transform.Find("GirlHolder/PrincessFinalMakeUp/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeOpenRight/EyeLashesAndLiner/EyeLash2").gameObject;
		}
		if (blush == null)
		{
			blush = canvas.transform.Find("GirlHolder/PrincessFinalMakeUp/AnimationHolder/Legs/Body/Neck/Head/Blush").gameObject;
		}
		if (lipstick == null)
		{
			lipstick = canvas.transform.Find("GirlHolder/PrincessFinalMakeUp/AnimationHolder/Legs/Body/Neck/Head/MouthHolder/MouthOpenHappyLipStick").gameObject;
		}
		if (hairMorph == null)
		{
			hairMorph = canvas.transform.Find("GirlHolder/PrincessFinalMakeUp/AnimationHolder/Legs/Body/Neck/Head/HairFrontMorph").gameObject;
		}
		if (earringLeft == null)
		{
			earringLeft = canvas.transform.Find("GirlHolder/PrincessFinalMakeUp/AnimationHolder/Legs/Body/Neck/Head/EarringLeft").gameObject;
		}
		if (earringRight == null)
		{
			earringRight = canvas.transform.Find("GirlHolder/PrincessFinalMakeUp/AnimationHolder/Legs/Body/Neck/Head/EarringRight").gameObject;
		}
		if (tiara == null)
		{
			tiara = canvas.transform.Find("GirlHolder/PrincessFinalMakeUp/AnimationHolder/Legs/Body/Neck/Head/Tiara").gameObject;
		}
		if (necklace == null)
		{
			necklace = canvas.transform.Find("GirlHolder/PrincessFinalMakeUp/AnimationHolder/Legs/Body/Neck/Head/Necklace").gameObject;
		}
		if (eyeBrowLeft == null)
		{
			eyeBrowLeft = canvas.transform.Find("GirlHolder/PrincessFinalMakeUp/AnimationHolder/Legs/Body/Neck/Head/EyeBrowLeft").gameObject;
		}
		if (eyeBrowRight == null)
		{
			eyeBrowRight = canvas.transform.Find("GirlHolder/PrincessFinalMakeUp/AnimationHolder/Legs/Body/Neck/Head/EyeBrowRight").gameObject;
		}
		if (checkButton == null)
		{
			checkButton = canvas.transform.Find("CheckBtn").gameObject;
		}
		// Stored as a Transform with no null check. A wrong path only fails later, when a category
		// is opened.
		itemsScroll = canvas.transform.Find("InterfaceHolder/ItemSelectScroll/Viewport/Content");
		// Order matters: defaults are applied first, so any saved PlayerPrefs choice loaded last
		// overrides them. Slots with no saved key keep the character's default.
		LoadDefaultGirl();
		LoadJewelry();
		LoadMakeUpFromPrefs();
	}
	/// <summary>
	/// Lipstick is not part of the defaults. Its visibility stays as the scene has it until a saved
	/// Lipstick key or DefaultLipstick changes it.
	/// </summary>
	public void LoadDefaultGirl()
	{
		DefaultHair();
		DefaultBlush();
		DefaultEyeLash();
		DefaultEyeShadow();
		DefaultEye();
		DefaultEyeBrows();
	}
	public void DefaultEye()
	{
		// Only replaces the sprite when the character defines one; otherwise the eye keeps
		// whatever sprite it already shows.
		if (girlsData.characters[girlsData.selectedGirlIndex].eye != null)
		{
			eyeRight.GetComponent<Image>().sprite = girlsData.characters[girlsData.selectedGirlIndex].eye;
			eyeLeft.GetComponent<Image>().sprite = girlsData.characters[girlsData.selectedGirlIndex].eye;
		}
	}
	public void DefaultEyeBrows()
	{
		if (girlsData.characters[girlsData.selectedGirlIndex].defaultEyeBrow != null)
		{
			eyeBrowRight.GetComponent<Image>().sprite = girlsData.characters[girlsData.selectedGirlIndex].defaultEyeBrow;
			eyeBrowLeft.GetComponent<Image>().sprite = girlsData.characters[girlsData.selectedGirlIndex].defaultEyeBrow;
		}
	}
	public void DefaultHair()
	{
		if (girlsData.characters[girlsData.selectedGirlIndex].defaultHair != null)
		{
			hair.GetComponent<Image>().sprite = girlsData.characters[girlsData.selectedGirlIndex].defaultHair;
		}
	}
	public void DefaultLipstick()
	{
		// Hides the lipstick layer instead of assigning a default sprite, so no lipstick appears
		// until one is chosen again.
		lipstick.gameObject.SetActive(false);
	}

	public void DefaultBlush()
	{
		blush.gameObject.SetActive(true);
		// Assigns the whole Color, alpha included, so the character's default blush also decides
		// how strong the blush looks.
		blush.GetComponent<Image>().color = girlsData.characters[girlsData.selectedGirlIndex].defaultBlush;
	}

	public void DefaultEyeLash()
	{
		if (girlsData.characters[girlsData.selectedGirlIndex].defaultEyeLash != null)
		{
			// Activates one lash pair and deactivates the other, so a lash of one type never shows
			// on top of a lash of the other.
			if (girlsData.characters[girlsData.selectedGirlIndex].defaultEyeLash.type == EyeLashType.Top)
			{
				leftEyeLash.gameObject.SetActive(true);
				rightEyeLash.gameObject.SetActive(true);
				leftEyeLash2.gameObject.SetActive(false);
				rightEyeLash2.gameObject.SetActive(false);
				leftEyeLash.GetComponent<Image>().sprite = girlsData.characters[girlsData.selectedGirlIndex].defaultEyeLash.sprite;
				rightEyeLash.GetComponent<Image>().sprite = girlsData.characters[girlsData.selectedGirlIndex].defaultEyeLash.sprite;
			}
			else
			{
				leftEyeLash2.gameObject.SetActive(true);
				rightEyeLash2.gameObject.SetActive(true);
				leftEyeLash.gameObject.SetActive(false);
				rightEyeLash.gameObject.SetActive(false);
				leftEyeLash2.GetComponent<Image>().sprite = girlsData.characters[girlsData.selectedGirlIndex].defaultEyeLash.sprite;
				rightEyeLash2.GetComponent<Image>().sprite = girlsData.characters[girlsData.selectedGirlIndex].defaultEyeLash.sprite;
			}
		}
	}

	/// <summary>
	/// Each stored int is used directly as an index into the matching list in data. An index
	/// outside that list throws and stops the rest of this method.
	/// </summary>
	public void LoadMakeUpFromPrefs()
	{
		if (PlayerPrefs.HasKey("Hair"))
		{
			hair.GetComponent<Image>().sprite = data.hairs[PlayerPrefs.GetInt("Hair")].sprite;
		}
		if (PlayerPrefs.HasKey("Blush"))
		{
			blush.gameObject.SetActive(true);
			// Applied instantly here. ChangeBlush, used on click, fades in instead.
			blush.GetComponent<Image>().color = data.blushes[PlayerPrefs.GetInt("Blush")].color;
		}
		if (PlayerPrefs.HasKey("EyeShadow"))
		{
			leftEyeShadow.gameObject.SetActive(true);
			rightEyeShadow.gameObject.SetActive(true);
			leftEyeShadow.GetComponent<Image>().color = data.eyeShadowColors[PlayerPrefs.GetInt("EyeShadow")].color;
			rightEyeShadow.GetComponent<Image>().color = data.eyeShadowColors[PlayerPrefs.GetInt("EyeShadow")].color;
		}
		if (PlayerPrefs.HasKey("EyeLash"))
		{
			// Reads the whole EyeLash entry so its type, not just its sprite, decides which lash
			// pair is shown.
			int lashIndex = PlayerPrefs.GetInt("EyeLash");
			EyeLash eyeLash = data.eyeLashes[lashIndex];
			if (eyeLash.type == EyeLashType.Top)
			{
				leftEyeLash2.gameObject.SetActive(false);
				rightEyeLash2.gameObject.SetActive(false);
				leftEyeLash.gameObject.SetActive(true);
				rightEyeLash.gameObject.SetActive(true);
				leftEyeLash.GetComponent<Image>().sprite = eyeLash.sprite;
				rightEyeLash.GetComponent<Image>().sprite = eyeLash.sprite;
			}
			else
			{
				leftEyeLash2.gameObject.SetActive(true);
				rightEyeLash2.gameObject.SetActive(true);
				leftEyeLash.gameObject.SetActive(false);
				rightEyeLash.gameObject.SetActive(false);
				leftEyeLash2.GetComponent<Image>().sprite = eyeLash.sprite;
				rightEyeLash2.GetComponent<Image>().sprite = eyeLash.sprite;
			}
		}
		if (PlayerPrefs.HasKey("Lipstick"))
		{
			lipstick.gameObject.SetActive(true);
			lipstick.GetComponent<Image>().sprite = data.lips[PlayerPrefs.GetInt("Lipstick")].sprite;
		}
	}
	/// <summary>
	/// Called once from Start. Each call instantiates fresh pieces under the slots and never
	/// removes earlier ones.
	/// </summary>
	public void LoadJewelry()
	{
		if (PlayerPrefs.HasKey("Necklace"))
		{
			GameObject piece = Instantiate(jewelryData.necklacePrefabs[PlayerPrefs.GetInt("Necklace")].piece);
			// worldPositionStays false keeps the prefab's local position and scale relative to the
			// slot instead of its world placement.
			piece.transform.SetParent(necklace.transform, false);
			// Main stones come from GlobalVariables rather than PlayerPrefs and are applied only
			// when a main stone prefab has been set there.
			if (GlobalVariables.necklaceMainStoneData.mainStonePrefab != null)
			{
				piece.GetComponent<Jewelry>().SetMainStones(GlobalVariables.necklaceMainStoneData);
			}
			// Side stones and base color are separate optional keys, so a piece with no saved
			// stones or color keeps its prefab look.
			if (PlayerPrefs.HasKey("SideStones1Necklace"))
			{
				piece.GetComponent<Jewelry>().SetSideStones1(jewelryData.sideStones[PlayerPrefs.GetInt("SideStones1Necklace")].sideStone);
			}
			if (PlayerPrefs.HasKey("SideStones2Necklace"))
			{
				piece.GetComponent<Jewelry>().SetSideStones2(jewelryData.sideStones[PlayerPrefs.GetInt("SideStones2Necklace")].sideStone);
			}
			if (PlayerPrefs.HasKey("BaseColorNecklace"))
			{
				piece.GetComponent<Jewelry>().ChangeBaseColor(jewelryData.baseColors[PlayerPrefs.GetInt("BaseColorNecklace")].baseColor);
			}
		}
		if (PlayerPrefs.HasKey("Tiara"))
		{
			GameObject piece = Instantiate(jewelryData.tiarasPrefabs[PlayerPrefs.GetInt("Tiara")].piece);
			piece.transform.SetParent(tiara.transform, false);
			if (GlobalVariables.tiaraMainStoneData.mainStonePrefab != null)
			{
				piece.GetComponent<Jewelry>().SetMainStones(GlobalVariables.tiaraMainStoneData);
			}
			if (PlayerPrefs.HasKey("SideStones1Tiara"))
			{
				piece.GetComponent<Jewelry>().SetSideStones1(jewelryData.sideStones[PlayerPrefs.GetInt("SideStones1Tiara")].sideStone);
			}
			if (PlayerPrefs.HasKey("SideStones2Tiara"))
			{
				piece.GetComponent<Jewelry>().SetSideStones2(jewelryData.sideStones[PlayerPrefs.GetInt("SideStones2Tiara")].sideStone);
			}
			if (PlayerPrefs.HasKey("BaseColorTiara"))
			{
				piece.GetComponent<Jewelry>().ChangeBaseColor(jewelryData.baseColors[PlayerPrefs.GetInt("BaseColorTiara")].baseColor);
			}
		}
		if (PlayerPrefs.HasKey("Earrings"))
		{
			// Two copies of the same earring prefab are made, one per ear, and children 2 and 1
			// are hidden on both.
			GameObject pieceLeft = Instantiate(jewelryData.earringsPrefabs[PlayerPrefs.GetInt("Earrings")].piece);
			pieceLeft.transform.SetParent(earringLeft.transform, false);
			pieceLeft.transform.GetChild(2).gameObject.SetActive(false);
			pieceLeft.transform.GetChild(1).gameObject.SetActive(false);

			GameObject pieceRight = Instantiate(jewelryData.earringsPrefabs[PlayerPrefs.GetInt("Earrings")].piece);
			pieceRight.transform.SetParent(earringRight.transform, false);
			pieceRight.transform.GetChild(2).gameObject.SetActive(false);
			pieceRight.transform.GetChild(1).gameObject.SetActive(false);

			// Links the right copy to the left one. The stone and color calls below go only to the
			// left copy's Jewelry component.
			pieceLeft.GetComponent<JewelryEarring>().secondEarring = pieceRight;
			if (GlobalVariables.earringMainStoneData.mainStonePrefab != null)
			{
				pieceLeft.GetComponent<Jewelry>().SetMainStones(GlobalVariables.earringMainStoneData);
			}
			if (PlayerPrefs.HasKey("SideStones1Earring"))
			{
				pieceLeft.GetComponent<Jewelry>().SetSideStones1(jewelryData.sideStones[PlayerPrefs.GetInt("SideStones1Earring")].sideStone);
			}
			if (PlayerPrefs.HasKey("SideStones2Earring"))
			{
				pieceLeft.GetComponent<Jewelry>().SetSideStones2(jewelryData.sideStones[PlayerPrefs.GetInt("SideStones2Earring")].sideStone);
			}
			if (PlayerPrefs.HasKey("BaseColorEarring"))
			{
				pieceLeft.GetComponent<Jewelry>().ChangeBaseColor(jewelryData.baseColors[PlayerPrefs.GetInt("BaseColorEarring")].baseColor);
			}
		}
	}

	public void DefaultEyeShadow()
	{
		leftEyeShadow.gameObject.SetActive(true);
		rightEyeShadow.gameObject.SetActive(true);
		// Like DefaultBlush, this turns the layer on and assigns the full Color, so an alpha of 0
		// in the default hides the shadow even though the layer is active.
		leftEyeShadow.GetComponent<Image>().color = girlsData.characters[girlsData.selectedGirlIndex].defaultEyeShadow;
		rightEyeShadow.GetComponent<Image>().color = girlsData.characters[girlsData.selectedGirlIndex].defaultEyeShadow;
	}

	public void ClearItemScroll()
	{
		// Removes the previous category's reset action first. Without this, one Reset click would
		// also revert every category opened earlier.
		itemsScroll.parent.parent.Find("Reset").GetComponent<Button>().onClick.RemoveAllListeners();

		// Destroy is deferred until after the current frame's update, so childCount and
		// GetChild(i) stay stable while this loop runs.
		for (int i = 0; i < itemsScroll.childCount; i++)
		{
			Destroy(itemsScroll.GetChild(i).gameObject, 0);
		}
		// Returns the content to its start position so a new list does not open scrolled to where
		// the last one was left.
		itemsScroll.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
	}

	public void OpenHairCategory()
	{
		ClearItemScroll();
		itemsScroll.parent.parent.Find("Reset").GetComponent<Button>().onClick.AddListener(() =>
		{
			DefaultHair();
			PlayerPrefs.DeleteKey("Hair");
			PlayerPrefs.Save();
		});
		// Since C# 5, foreach gives each iteration its own s, so every button's lambda below
		// captures its own item.
		foreach (DressUpItem s in data.hairs)
		{
			GameObject itemGO = Instantiate(hairsItem);
			itemGO.transform.SetParent(itemsScroll, false);
			itemGO.transform.GetChild(0).GetComponent<Image>().sprite = s.sprite;
			itemGO.transform.GetChild(0).GetComponent<Image>().preserveAspect = true;
			// The lock marker reflects unlocked only when the list is built. The click handler
			// checks unlocked again at click time.
			if (!s.unlocked)
			{
				itemGO.transform.GetChild(1).gameObject.SetActive(true);
			}
			else
			{
				itemGO.transform.GetChild(1).gameObject.SetActive(false);
			}
			itemGO.GetComponent<Button>().onClick.AddListener(delegate ()
			{
				if (s.unlocked)
				{
					ChangeHair(s.sprite);
					checkButton.SetActive(true);
					// IndexOf returns the first matching position. That number is what
					// LoadMakeUpFromPrefs later uses to index data.hairs.
					PlayerPrefs.SetInt("Hair", data.hairs.IndexOf(s));
					PlayerPrefs.Save();
				}
				else
				{
					// Records the category and list position as one '#'-separated string, for
					// example "MakeUpSalon#Hairs#3" for the fourth hair, before the pop-up opens.
					adsReward.watchVideoForItem = "MakeUpSalon#Hairs#" + data.hairs.IndexOf(s);
					canvas.GetComponent<MenuManager>().ShowPopUpDialog("免费解锁", "是否免费解锁此物品?", delegate ()
					{
						Debug.Log("Test>>MakeUpManager.UnLockGoods>>>>" + s.unlocked.ToString());
						AdManagerAndriod.onShowVedioAds("UnLockGoods");
					});

				}
			});
		}
		// Rebind resets the Animator's state so the open animation plays from its start even if
		// the panel was mid-animation.
		itemsScroll.parent.parent.GetComponent<Animator>().Rebind();
		itemsScroll.parent.parent.GetComponent<Animator>().Play("OpenVerticalScrollMenu");
	}
	public void ChangeHair(Sprite s)
	{
		// Stops any morph still running. Two morphs would write alternately to the same two
		// Images.
		if (coroutine != null)
			StopCoroutine(coroutine);
		coroutine = StartCoroutine(Morphing(s, hairMorph.GetComponent<Image>(), hair.GetComponent<Image>()));
	}

	/// <summary>
	/// Cross-fades image1 to sprite s. The old sprite is copied to image0, which sits on top at
	/// full alpha, and image1 takes the new sprite.
	/// </summary>
	public IEnumerator Morphing(Sprite s, Image image0, Image image1)
	{
		float f = 0;
		image0.sprite = image1.sprite;
		image0.color = new Color(1, 1, 1, 1);
		image1.color = new Color(1, 1, 1, 0.5f);
		image1.sprite = s;

		// About twenty steps of 0.05 spaced 0.02 s apart. They raise image1 toward full alpha
		// while image0 falls from 1 to about 0.5 (1 - f/2).
		while (f < 1f)
		{
			f += 0.05f;
			image1.color = new Color(1, 1, 1, f);
			image0.color = new Color(1, 1, 1, 1 - f / 2);
			yield return new WaitForSeconds(.02f);
		}
		// Restarts from 0.5 to match where image0 ended. Stepping by 0.06 gives 0.44, 0.38 … 0.02,
		// -0.04, nine steps, and the line after the loop sets alpha to exactly 0.
		f = 0.5f;
		while (f > 0f)
		{
			f -= 0.06f;
			image0.color = new Color(1, 1, 1, f);
			yield return new WaitForSeconds(.02f);
		}
		image0.color = new Color(1, 1, 1, 0);
	}

	public void OpenBlushCategory()
	{
		ClearItemScroll();
		itemsScroll.parent.parent.Find("Reset").GetComponent<Button>().onClick.AddListener(() =>
		{
			DefaultBlush();
			PlayerPrefs.DeleteKey("Blush");
			PlayerPrefs.Save();
		});
		foreach (MakeUpItem s in data.blushes)
		{
			GameObject itemGO = Instantiate(eyeShadowAndBlushItem);
			itemGO.transform.SetParent(itemsScroll, false);
			// The swatch is drawn at alpha 1 so a mostly transparent blush color still shows
			// clearly in the list; the face uses the stored alpha.
			itemGO.transform.GetChild(0).GetComponent<Image>().color = new Color(s.color.r, s.color.g, s.color.b, 1);
			itemGO.transform.GetChild(0).GetComponent<Image>().preserveAspect = true;
			if (!s.unlocked)
			{
				itemGO.transform.GetChild(1).gameObject.SetActive(true);
			}
			else
			{
				itemGO.transform.GetChild(1).gameObject.SetActive(false);
			}
			itemGO.GetComponent<Button>().onClick.AddListener(() =>
			{
				if (s.unlocked)
				{
					if (SoundManager.Instance != null)
					{
						SoundManager.Instance.PlaySound("MakeUpChosen");
					}
					ChangeBlush(s.color);
					checkButton.SetActive(true);
					PlayerPrefs.SetInt("Blush", data.blushes.IndexOf(s));
					PlayerPrefs.Save();
				}
				else
				{
					// Same request format as hair, with Blushes as the category, for example
					// "MakeUpSalon#Blushes#0" for the first blush.
					adsReward.watchVideoForItem = "MakeUpSalon#Blushes#" + data.blushes.IndexOf(s);
					canvas.GetComponent<MenuManager>().ShowPopUpDialog("免费解锁", "是否免费解锁此物品?", delegate ()
					{
						AdManagerAndriod.onShowVedioAds("UnLockGoods");
					});

				}
			});
		}
		itemsScroll.parent.parent.GetComponent<Animator>().Rebind();
		itemsScroll.parent.parent.GetComponent<Animator>().Play("OpenVerticalScrollMenu");
	}
	public void ChangeBlush(Color c)
	{
		// Starts from the blush's current color, so repeated clicks blend from wherever the face
		// is now. No handle is kept, unlike ChangeHair.
		StartCoroutine(LerpImageColor(blush.GetComponent<Image>().color, c, blush.GetComponent<Image>()));
	}

	private IEnumerator LerpImageColor(Color start, Color final, Image image)
	{
		float f = 0;
		// f rises by 0.05 per 0.02 s step, about 0.4 s in all. Color.Lerp clamps t to 0..1, so a
		// final f just over 1 still lands on final.
		while (f < 1f)
		{
			f += 0.05f;
			image.color = Color.Lerp(start, final, f);
			yield return new WaitForSeconds(.02f);
		}
	}

	public void ChangeEyeShadow(Color c)
	{
		// The layers are turned on before the fade, because the fade only changes color and would
		// not show on an inactive object.
		leftEyeShadow.gameObject.SetActive(true);
		rightEyeShadow.gameObject.SetActive(true);
		StartCoroutine(LerpImageColor(rightEyeShadow.GetComponent<Image>().color, c, rightEyeShadow.GetComponent<Image>()));
		StartCoroutine(LerpImageColor(leftEyeShadow.GetComponent<Image>().color, c, leftEyeShadow.GetComponent<Image>()));
	}

	public void OpenEyeShadowsCategory()
	{
		ClearItemScroll();
		itemsScroll.parent.parent.Find("Reset").GetComponent<Button>().onClick.AddListener(() =>
		{
			DefaultEyeShadow();
			PlayerPrefs.DeleteKey("EyeShadow");
			PlayerPrefs.Save();
		});
		foreach (MakeUpItem s in data.eyeShadowColors)
		{
			GameObject itemGO = Instantiate(eyeShadowAndBlushItem);
			itemGO.transform.SetParent(itemsScroll, false);
			// Eye shadow swatches are forced to alpha 1 like blush swatches, but preserveAspect is
			// not set here.
			itemGO.transform.GetChild(0).GetComponent<Image>().color = new Color(s.color.r, s.color.g, s.color.b, 1);
			if (!s.unlocked)
			{
				itemGO.transform.GetChild(1).gameObject.SetActive(true);
			}
			else
			{
				itemGO.transform.GetChild(1).gameObject.SetActive(false);
			}
			itemGO.GetComponent<Button>().onClick.AddListener(() =>
			{
				if (s.unlocked)
				{
					if (SoundManager.Instance != null)
					{
						SoundManager.Instance.PlaySound("MakeUpChosen");
					}
					ChangeEyeShadow(s.color);
					checkButton.SetActive(true);
					PlayerPrefs.SetInt("EyeShadow", data.eyeShadowColors.IndexOf(s));
					PlayerPrefs.Save();
				}
				else
				{
					adsReward.watchVideoForItem = "MakeUpSalon#EyeShadows#" + data.eyeShadowColors.IndexOf(s);
					canvas.GetComponent<MenuManager>().ShowPopUpDialog("免费解锁", "是否免费解锁此物品?", delegate ()
					{
						AdManagerAndriod.onShowVedioAds("UnLockGoods");
					});

				}
			});
		}
		itemsScroll.parent.parent.GetComponent<Animator>().Rebind();
		itemsScroll.parent.parent.GetComponent<Animator>().Play("OpenVerticalScrollMenu");
	}

	public void OpenEyeLashesCategory()
	{
		ClearItemScroll();
		itemsScroll.parent.parent.Find("Reset").GetComponent<Button>().onClick.AddListener(() =>
		{
			// Resetting restores the character's default lash, including which lash pair is
			// active, and deletes the saved index.
			DefaultEyeLash();
			PlayerPrefs.DeleteKey("EyeLash");
			PlayerPrefs.Save();
		});
		foreach (EyeLash s in data.eyeLashes)
		{
			GameObject itemGO = Instantiate(mascaraItem);
			itemGO.transform.SetParent(itemsScroll, false);
			itemGO.transform.GetChild(0).GetComponent<Image>().sprite = s.sprite;
			if (!s.unlocked)
			{
				itemGO.transform.GetChild(1).gameObject.SetActive(true);
			}
			else
			{
				itemGO.transform.GetChild(1).gameObject.SetActive(false);
			}
			itemGO.GetComponent<Button>().onClick.AddListener(() =>
			{
				if (s.unlocked)
				{
					if (SoundManager.Instance != null)
					{
						SoundManager.Instance.PlaySound("MakeUpChosen");
					}
					// Passes the type with the sprite so ChangeEyeLash can switch which lash pair
					// is visible.
					ChangeEyeLash(s.sprite, s.type);
					checkButton.SetActive(true);
					PlayerPrefs.SetInt("EyeLash", data.eyeLashes.IndexOf(s));
					PlayerPrefs.Save();
				}
				else
				{
					adsReward.watchVideoForItem = "MakeUpSalon#Mascaras#" + data.eyeLashes.IndexOf(s);
					canvas.GetComponent<MenuManager>().ShowPopUpDialog("免费解锁", "是否免费解锁此物品?", delegate ()
					{
						AdManagerAndriod.onShowVedioAds("UnLockGoods");
					});

				}
			});
		}
		itemsScroll.parent.parent.GetComponent<Animator>().Rebind();
		itemsScroll.parent.parent.GetComponent<Animator>().Play("OpenVerticalScrollMenu");
	}

	public void ChangeEyeLash(Sprite s, EyeLashType type)
	{
		// Same pair rule as DefaultEyeLash. Here Top assigns sprites before changing activation
		// and the other type after, which does not change the result.
		if (type == EyeLashType.Top)
		{
			leftEyeLash.GetComponent<Image>().sprite = s;
			rightEyeLash.GetComponent<Image>().sprite = s;
			leftEyeLash.gameObject.SetActive(true);
			rightEyeLash.gameObject.SetActive(true);
			leftEyeLash2.gameObject.SetActive(false);
			rightEyeLash2.gameObject.SetActive(false);
		}
		else
		{
			rightEyeLash2.gameObject.SetActive(true);
			leftEyeLash2.gameObject.SetActive(true);
			leftEyeLash.gameObject.SetActive(false);
			rightEyeLash.gameObject.SetActive(false);

			rightEyeLash2.GetComponent<Image>().sprite = s;
			leftEyeLash2.GetComponent<Image>().sprite = s;
		}
	}

	public void OpenLipstickCategory()
	{
		ClearItemScroll();
		itemsScroll.parent.parent.Find("Reset").GetComponent<Button>().onClick.AddListener(() =>
		{
			DefaultLipstick();
			PlayerPrefs.DeleteKey("Lipstick");
			PlayerPrefs.Save();
		});
		foreach (MakeUpItem s in data.lips)
		{
			GameObject itemGO = Instantiate(lipstickItem);
			itemGO.transform.SetParent(itemsScroll, false);
			// The list shows itemScrollSprite as a preview, while applying the lipstick uses
			// sprite, so one item can look different in the list and on the face.
			itemGO.transform.GetChild(0).GetComponent<Image>().sprite = s.itemScrollSprite;
			if (!s.unlocked)
			{
				itemGO.transform.GetChild(1).gameObject.SetActive(true);
			}
			else
			{
				itemGO.transform.GetChild(1).gameObject.SetActive(false);
			}
			itemGO.GetComponent<Button>().onClick.AddListener(() =>
			{
				if (s.unlocked)
				{
					if (SoundManager.Instance != null)
					{
						SoundManager.Instance.PlaySound("MakeUpChosen");
					}
					// Applied instantly with no fade, unlike blush and eye shadow.
					ChangeLipstick(s.sprite);
					checkButton.SetActive(true);
					PlayerPrefs.SetInt("Lipstick", data.lips.IndexOf(s));
					PlayerPrefs.Save();
				}
				else
				{
					adsReward.watchVideoForItem = "MakeUpSalon#Lipsticks#" + data.lips.IndexOf(s);
					canvas.GetComponent<MenuManager>().ShowPopUpDialog("免费解锁", "是否免费解锁此物品?", delegate ()
					{
						AdManagerAndriod.onShowVedioAds("UnLockGoods");
					});

				}
			});
		}
		itemsScroll.parent.parent.GetComponent<Animator>().Rebind();
		itemsScroll.parent.parent.GetComponent<Animator>().Play("OpenVerticalScrollMenu");
	}
	public void ChangeLipstick(Sprite s)
	{
		// Activated first because DefaultLipstick leaves the layer hidden after a reset.
		lipstick.gameObject.SetActive(true);
		lipstick.GetComponent<Image>().sprite = s;
	}

	public void ShowVideoNotReadyPopUp(string message)
	{
		Debug.Log("PRIKAZI NIJE READY POPUP");
		// Find runs on Canvas before popUp is null-checked, so a missing Canvas or a missing path
		// throws before that check, and .gameObject also throws if the path is not found.
		GameObject popUp = GameObject.Find("Canvas").transform.Find("PopUps/PopUpMessage").gameObject;
		if (popUp != null)
		{
			// Fills the shared message pop-up's header and body text before showing it.
			popUp.transform.Find("AnimationHolder/Body/HeaderHolder/TextHeader").GetComponent<Text>().text = "VIDEO NOT READY";
			popUp.transform.Find("AnimationHolder/Body/ContentHolder/TextBG/TextHeader").GetComponent<Text>().text = "Video not ready, please try again later!";
			popUp.gameObject.SetActive(true);
			// Activates the object and also sets IsOpen on its Menu component.
			popUp.GetComponent<Menu>().IsOpen = true;
		}
	}

	public void CloseSelectScroll()
	{
		// Only plays the close animation. The item buttons stay in the scroll until the next
		// category calls ClearItemScroll.
		itemsScroll.parent.parent.GetComponent<Animator>().Play("CloseVerticalScrollMenu");
	}
}
