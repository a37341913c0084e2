/*
 * Exercises the make-up salon. It covers the selected girl's defaults, picks saved in PlayerPrefs,
 * category buttons that fill the scroll's Content with items, taps, resets, and locked items
 * opened by a watched video. Each item is a child of Content, with its icon image as child 0. The
 * second child is active only where the scroll marks an item, as the hair list shows for its third
 * item. Colour changes are checked after 25 frames (0.5 s), and a hair change after 50 frames (1
 * s).
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SalonTests
{
    /// <summary>
    /// These two lash images are switched against each other by the lash type.
    /// </summary>
    const string LeftLash = "EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeLashesAndLiner/EyeLash";
    const string RightLash2 = "EyesHolder/EyeHolderRight/EyeOpenRight/EyeLashesAndLiner/EyeLash2";
    const string Content = "InterfaceHolder/ItemSelectScroll/Viewport/Content";

    /// <summary>The old items go at the end of the frame.</summary>
    static void OpenCategory(GameObject canvas, string category)
    {
        Game.Click(canvas, "InterfaceHolder/Categories/" + category);
        // Without this frame, the previous category's items would still sit in Content next to the
        // new ones.
        Host.RunFrame(.02f);
    }

    /// <summary>
    /// The child index matches the index into the data list, as the reward key
    /// "MakeUpSalon#Blushes#2" for the third blush shows.
    /// </summary>
    static void Tap(GameObject canvas, int item)
    {
        canvas.transform.Find(Content).GetChild(item).GetComponent<Button>().onClick.Invoke();
    }

    [Fact]
    public void OpeningTheSalonShowsTheSelectedGirlsDefaultsThenSavedPicks()
    {
        // SelectedGirl 1 picks the second girl's defaults for eyes, brows, lashes and eye shadow.
        // The saved Blush 1 overrides her default blush with makeUpData.blushes[1]. The lipstick
        // stays hidden because no lipstick was picked.
        Game.Reset();
        PlayerPrefs.SetInt("SelectedGirl", 1);
        PlayerPrefs.SetInt("Blush", 1);
        GameObject canvas = Game.Load("MakeUpSalon");

        Assert.Equal("EyeBrown", Game.Face(canvas, "EyesHolder/EyeHolderRight/EyeOpenRight/EyeOutlineRight").sprite.name);
        Assert.Equal("BrowDark", Game.Face(canvas, "EyeBrowLeft").sprite.name);
        // The second girl has no default hair, so the hair the scene shows stays.
        Assert.Equal("SceneHairFront", Game.Face(canvas, "HairFront").sprite.name);
        Assert.False(Game.Face(canvas, LeftLash).gameObject.activeSelf);
        Assert.Equal("LashesLong", Game.Face(canvas, RightLash2).sprite.name);
        Game.SameColor(Scenes.girlsData.characters[1].defaultEyeShadow, Game.Face(canvas, "EyesHolder/EyeHolderLeft/EyeShadow").color);
        Game.SameColor(Scenes.makeUpData.blushes[1].color, Game.Face(canvas, "Blush").color);
        Assert.False(Game.Face(canvas, "MouthHolder/MouthOpenHappyLipStick").gameObject.activeSelf);
    }

    [Fact]
    public void ChoosingAnUnlockedItemChangesTheFaceSavesItAndShowsItAgain()
    {
        GameObject canvas = Game.Open("MakeUpSalon");
        OpenCategory(canvas, "Hair");
        Transform content = canvas.transform.Find(Content);
        Assert.Equal(3, content.childCount);
        Assert.Equal("HairBraid", content.GetChild(1).GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal(new[] { false, false, true }, new[] { 0, 1, 2 }.Select(i => content.GetChild(i).GetChild(1).gameObject.activeSelf));

        // The pick is saved and CheckBtn is shown at once, but the face changes over time. After
        // 50 frames HairFront holds the braid. HairFrontMorph keeps the former "HairBlond" sprite
        // at alpha 0.
        Tap(canvas, 1);
        Assert.Equal(1, PlayerPrefs.GetInt("Hair"));
        Assert.True(canvas.transform.Find("CheckBtn").gameObject.activeSelf);
        Host.RunFrames(50, .02f);
        Assert.Equal("HairBraid", Game.Face(canvas, "HairFront").sprite.name);
        Assert.Equal(0f, Game.Face(canvas, "HairFrontMorph").color.a);
        Assert.Equal("HairBlond", Game.Face(canvas, "HairFrontMorph").sprite.name);

        OpenCategory(canvas, "Blush");
        Tap(canvas, 1);
        Host.RunFrames(25, .02f);
        Game.SameColor(Scenes.makeUpData.blushes[1].color, Game.Face(canvas, "Blush").color);

        OpenCategory(canvas, "EyeShadow");
        Tap(canvas, 0);
        Host.RunFrames(25, .02f);
        Game.SameColor(Scenes.makeUpData.eyeShadowColors[0].color, Game.Face(canvas, "EyesHolder/EyeHolderRight/EyeShadow").color);

        OpenCategory(canvas, "Lipstick");
        // The scroll shows the "RoseIcon" icon, while the tap puts the separate "Rose" sprite on
        // the mouth at once, with no frames run.
        Assert.Equal("RoseIcon", content.GetChild(1).GetChild(0).GetComponent<Image>().sprite.name);
        Tap(canvas, 1);
        Assert.Equal("Rose", Game.Face(canvas, "MouthHolder/MouthOpenHappyLipStick").sprite.name);

        // Reloading shows the saved picks. The eye shadow chosen earlier, checked on the right
        // eye, also shows on the left.
        canvas = Game.Load("MakeUpSalon");
        Assert.Equal("HairBraid", Game.Face(canvas, "HairFront").sprite.name);
        Game.SameColor(Scenes.makeUpData.blushes[1].color, Game.Face(canvas, "Blush").color);
        Game.SameColor(Scenes.makeUpData.eyeShadowColors[0].color, Game.Face(canvas, "EyesHolder/EyeHolderLeft/EyeShadow").color);
        Assert.True(Game.Face(canvas, "MouthHolder/MouthOpenHappyLipStick").gameObject.activeSelf);
    }

    [Fact]
    public void TheLashTypePicksWhichPairIsShown()
    {
        GameObject canvas = Game.Open("MakeUpSalon");
        // The first girl starts with the first lash pair, and the second pair is hidden.
        Assert.Equal("LashesNatural", Game.Face(canvas, LeftLash).sprite.name);
        Assert.False(Game.Face(canvas, RightLash2).gameObject.activeSelf);

        OpenCategory(canvas, "EyeLashes");
        // Item 1 switches to the second pair. After a reload that pair is still shown. Item 0
        // switches back to the first pair.
        Tap(canvas, 1);
        Assert.False(Game.Face(canvas, LeftLash).gameObject.activeSelf);
        Assert.Equal("LashesFull", Game.Face(canvas, RightLash2).sprite.name);

        canvas = Game.Load("MakeUpSalon");
        Assert.True(Game.Face(canvas, RightLash2).gameObject.activeSelf);
        OpenCategory(canvas, "EyeLashes");
        Tap(canvas, 0);
        Assert.Equal("LashesTop", Game.Face(canvas, LeftLash).sprite.name);
        Assert.False(Game.Face(canvas, RightLash2).gameObject.activeSelf);
    }

    [Fact]
    public void ResetBringsBackTheDefaultAndForgetsThePick()
    {
        GameObject canvas = Game.Open("MakeUpSalon");
        OpenCategory(canvas, "Blush");
        Tap(canvas, 0);
        Host.RunFrames(25, .02f);
        // Reset restores the first girl's default blush at once, without the 25 frames a tap
        // needs, and deletes the Blush key. For lipstick it hides the mouth lipstick and deletes
        // its key.
        Game.Click(canvas, "InterfaceHolder/ItemSelectScroll/Reset");
        Game.SameColor(Scenes.girlsData.characters[0].defaultBlush, Game.Face(canvas, "Blush").color);
        Assert.False(PlayerPrefs.HasKey("Blush"));

        OpenCategory(canvas, "Lipstick");
        Tap(canvas, 0);
        Game.Click(canvas, "InterfaceHolder/ItemSelectScroll/Reset");
        Assert.False(Game.Face(canvas, "MouthHolder/MouthOpenHappyLipStick").gameObject.activeSelf);
        Assert.False(PlayerPrefs.HasKey("Lipstick"));
    }

    [Fact]
    public void TheScrollOpensWithItsCategoryAndCloses()
    {
        GameObject canvas = Game.Open("MakeUpSalon");
        Animator scroll = canvas.transform.Find("InterfaceHolder/ItemSelectScroll").GetComponent<Animator>();
        // Opening a category plays the open state on the scroll's Animator, and Close plays the
        // close state.
        OpenCategory(canvas, "Hair");
        Assert.Equal("OpenVerticalScrollMenu", scroll.playedState);
        Game.Click(canvas, "InterfaceHolder/Categories/Close");
        Assert.Equal("CloseVerticalScrollMenu", scroll.playedState);

        // A second category replaces the first one's items at the end of the frame.
        OpenCategory(canvas, "EyeLashes");
        Transform content = canvas.transform.Find(Content);
        Assert.Equal(3, content.childCount);
        Assert.Equal("LashesTop", content.GetChild(0).GetChild(0).GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void ALockedItemAsksForAVideoAndIsUnlockedOnlyByAWatchedOne()
    {
        GameObject canvas = Game.Open("MakeUpSalon");
        OpenCategory(canvas, "Blush");
        // Tapping a locked item stores its reward key, built as scene, list name and index joined
        // by '#'. It also opens the dialog with the video header.
        Tap(canvas, 2);
        Assert.Equal("MakeUpSalon#Blushes#2", adsReward.watchVideoForItem);
        Assert.Equal("观看视频免费解锁", Game.Text(canvas, "PopUps/PopUpDialog/AnimationHolder/Body/HeaderHolder/TextHeader"));

        // Yes prints viewVideo, closes the dialog and opens the message. In this run the message
        // reads "VIDEO NOT READY", and the item stays locked.
        string output = Game.Output(() => Game.Click(canvas, "PopUps/PopUpDialog/AnimationHolder/Body/ButtonsHolder/ButtonYes"));
        Assert.Contains("MyGet.viewVideo", output);
        Assert.False(canvas.transform.Find("PopUps/PopUpDialog").GetComponent<Menu>().IsOpen);
        Assert.True(canvas.transform.Find("PopUps/PopUpMessage").GetComponent<Menu>().IsOpen);
        Assert.Equal("VIDEO NOT READY", Game.Text(canvas, "PopUps/PopUpMessage/AnimationHolder/Body/HeaderHolder/TextHeader"));
        MakeUpManager salon = canvas.GetComponent<MakeUpManager>();
        Assert.False(salon.data.blushes[2].unlocked);

        // The bridge reports a watched video.
        AdManagerAndriod.onVideoAdsFinished();
        // The finished video unlocks the item only in the salon's own data. Scenes.makeUpData
        // stays locked. A tap now saves the pick, and the unlock is still there after a reload.
        Assert.True(salon.data.blushes[2].unlocked);
        Tap(canvas, 2);
        Assert.Equal(2, PlayerPrefs.GetInt("Blush"));
        Assert.False(Scenes.makeUpData.blushes[2].unlocked);
        Assert.True(Game.Load("MakeUpSalon").GetComponent<MakeUpManager>().data.blushes[2].unlocked);
    }

    [Fact]
    public void EachSavedUnlockNamesItsOwnList()
    {
        Game.Reset();
        // Saved keys use the list names Mascaras and Lipsticks. These unlock eyeLashes[2] and
        // lips[2], while index 2 of every other list stays locked. Scenes.makeUpData stays
        // unchanged.
        PlayerPrefs.SetInt("MakeUpSalon#Mascaras#2", 1);
        PlayerPrefs.SetInt("MakeUpSalon#Lipsticks#2", 1);
        MakeUpData data = Game.Load("MakeUpSalon").GetComponent<MakeUpManager>().data;
        Assert.True(data.eyeLashes[2].unlocked);
        Assert.True(data.lips[2].unlocked);
        Assert.False(data.hairs[2].unlocked);
        Assert.False(data.blushes[2].unlocked);
        Assert.False(data.eyeShadowColors[2].unlocked);
        Assert.False(Scenes.makeUpData.lips[2].unlocked);
    }
}
