/*
 * Exercises the static Util helpers against the HomeScene canvas. They cover rich-text string
 * extensions, text rewrites keyed on a text's current value, and hiding by name, sprite or image
 * depth, mostly gated by scene name. They also cover debug dumps captured with Game.Output and
 * calls through the Android bridge. Obj looks up a child by path under the canvas, and Host.Press
 * places the pointer for the click checks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class UtilTests
{
    static GameObject Obj(GameObject canvas, string path)
    {
        return canvas.transform.Find(path).gameObject;
    }

    [Fact]
    public void RichTextHelpersWrapTheirTags()
    {
        Assert.Equal("<color=red>hi</color>", "hi".Colored(Colors.red));
        Assert.Equal("<color=#ff8800>hi</color>", "hi".Colored("#ff8800"));
        Assert.Equal("<size=20>hi</size>", "hi".Sized(20));
        Assert.Equal("<b>hi</b>", "hi".Bold());
        Assert.Equal("<i>hi</i>", "hi".Italics());
    }

    [Fact]
    public void TextRewritesChangeTheMatchingTexts()
    {
        GameObject canvas = Game.Open("HomeScene");
        Text girl1 = Obj(canvas, "Girl1/Name").GetComponent<Text>();
        Text girl2 = Obj(canvas, "Girl2/Name").GetComponent<Text>();
        Text girl3 = Obj(canvas, "Girl3/Name").GetComponent<Text>();

        girl1.text = "YES";
        girl2.text = "NO!";
        girl3.text = "你是帅哥吗";
        // Each of the three known texts is swapped for its paired text wherever it appears under
        // the given transform.
        Util.setTextByCom(canvas.transform);
        Assert.Equal(new[] { "取消", "确定", "你确定退出吗?" }, new[] { girl1.text, girl2.text, girl3.text });

        girl1.text = "resume";
        // The text resume is rewritten to the spaced two-character text, here under Girl1.
        Util.modifTe(Obj(canvas, "Girl1").transform);
        Assert.Equal("继  续", girl1.text);

        // setVal(true) shortens a text reading ttt to tt and returns 0; once some text reads 返回,
        // it returns 1 instead.
        girl1.text = "ttt";
        Assert.Equal(0, Util.setVal(true));
        Assert.Equal("tt", girl1.text);
        girl2.text = "返回";
        Assert.Equal(1, Util.setVal(true));

        girl1.text = "same";
        // setValByText reports whether any text matched the given value, and a value found nowhere
        // gives false.
        Assert.True(Util.setValByText("same", "once"));
        Assert.Equal("once", girl1.text);
        Assert.False(Util.setValByText("nowhere", "x"));

        girl3.text = "same";
        // setTxt replaces a matching text under the given transform, here Girl3's Name.
        Util.setTxt(Obj(canvas, "Girl3").transform, "same", "Lili");
        Assert.Equal("Lili", girl3.text);
    }

    [Fact]
    public void HidingRulesHideInTheNamedScene()
    {
        GameObject canvas = Game.Open("HomeScene");
        Util.hide("Title");
        Assert.False(Obj(canvas, "Title").activeSelf);
        // hideByAn acts only when the scene name matches the loaded scene, so the MakeUpSalon call
        // leaves Girl1 shown.
        Util.hideByAn("MakeUpSalon", "Girl1");
        Assert.True(Obj(canvas, "Girl1").activeSelf);
        // A missing name in the list is skipped without stopping the rest of the list.
        Util.hideByAns("HomeScene", new[] { "Girl1", "Missing", "LoadingMenu" });
        Assert.False(Obj(canvas, "Girl1").activeSelf);
        Util.hideByAn("HomeScene", "SoundOnOff");
        Assert.False(Obj(canvas, "SoundOnOff").activeSelf);

        // hideByAnImgTheSprite turns off only the Image showing the listed sprite, so the object
        // and its Name child stay visible.
        Util.hideByAnImgTheSprite("", "Portrait2,");
        Assert.False(Obj(canvas, "Girl2").GetComponent<Image>().enabled);
        Assert.True(Obj(canvas, "Girl2/Name").activeInHierarchy);

        // Entries end with a comma: "Portrait" alone names no sprite.
        Util.hideByAnImgSprite("", "Portrait,Portrait3,");
        Assert.False(Obj(canvas, "Girl3").activeSelf);
        Assert.True(Obj(canvas, "Girl2").activeSelf);

        // hideByAnImg picks the object by its Image's depth, again only in the named scene.
        int depth = Obj(canvas, "Girl2").GetComponent<Image>().depth;
        Util.hideByAnImg("MakeUpSalon", depth);
        Assert.True(Obj(canvas, "Girl2").activeSelf);
        Util.hideByAnImg("HomeScene", depth);
        Assert.False(Obj(canvas, "Girl2").activeSelf);
    }

    [Fact]
    public void DebugDumpsLogTheObjectsTextsAndClicks()
    {
        GameObject canvas = Game.Open("HomeScene");
        Transform girl = canvas.transform.Find("Girl2");
        string dump = Game.Output(() => Util.showComs(girl, "g"));
        // The dump has a game>> line with the object's id, parent and tag, one line per child with
        // its text, and an [Other] line.
        Assert.Contains("game>>g:" + girl.GetInstanceID() + ",Canvas (UnityEngine.RectTransform).Untagged,Girl2=2", dump);
        Assert.Contains(",Name;露露公主", dump);
        Assert.Contains("g:[Other]" + girl.GetInstanceID() + ",Girl2;Untagged", dump);
        Assert.Contains("game>>Girl2", Game.Output(() => Util.Recursive(canvas)));
        Assert.Contains("game>>HomeScene,Girl2,Untagged,image=Girl2,spriteStr=Portrait2", Game.Output(Util.showAllGameObj));

        // (10, 50) falls on Girl2 and (0, -150) on its Name child, while (900, 900) hits nothing.
        Host.Press(new Vector3(10, 50, 0));
        string click = Game.Output(Util.showClick);
        Assert.Contains("Click>>{HomeScene},ObjName={Girl2,Untagged},no_text,img={Girl2,sprite.name=Portrait2,}", click);
        Host.Press(new Vector3(0, -150, 0));
        Assert.Equal("Name", Util.OnePointColliderObject().name);
        Host.Press(new Vector3(900, 900, 0));
        Assert.Contains("Click>>>No Object...", Game.Output(Util.showClick));
        // showClick prints only in the frame of the press, so after one more frame it writes
        // nothing.
        Host.RunFrame(.02f);
        Assert.Equal("", Game.Output(Util.showClick));

        // getName logs the selected object while the pointer is held and writes nothing after
        // release.
        EventSystem.current.currentSelectedGameObject = girl.gameObject;
        Assert.Contains("getName:>>>>Girl2", Game.Output(Util.getName));
        Host.Release();
        Assert.Equal("", Game.Output(Util.getName));
    }

    [Fact]
    public void BridgeCallsReachTheAndroidStandInAndBringItsAnswers()
    {
        // The starting values differ from the expected answers, so each assertion shows that the
        // call really returned a value.
        int status = -1, login = -1;
        bool video = true;
        string output = Game.Output(() =>
        {
            status = Util.getVstatus();
            Util.showAd();
            Util.exit();
            video = Util.viewVid();
            Util.showBan(1);
            login = Util.login();
            Util.showys(3);
            AdManagerAndriod.showIns();
        });
        Assert.Equal(0, status);
        Assert.Equal(0, login);
        Assert.False(video);
        // Each call leaves one MyGet line, in order. viewVideo is followed by the error line for
        // no rewarded video, and showIns logs as showAd.
        Assert.Equal(new[] { "MyGet.getShowAdStatus", "MyGet.showAd", "MyGet.exit", "MyGet.viewVideo", "game>>>>exit error:no rewarded video loaded",
            "MyGet.showBan 1", "MyGet.login", "MyGet.callFeeds 3", "MyGet.showAd" }, output.TrimEnd().Split('\n'));
    }
}
