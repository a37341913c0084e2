/*
 * Opens the MainStoneDecoration scene and works its stickers by hand. Host.Press sets the pointer,
 * and the drag, pointer and handle callbacks are then called directly with null event data. Each
 * test checks the sticker's transform against fixed limits. It also checks the lists in
 * GlobalVariables.DecoratedMainStoneData that the sticker writes on end of drag, apply and delete.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StickerTests
{
    /// <summary>
    /// Stickers are the children of MainStone, so the index follows their sibling order.
    /// </summary>
    static Sticker Sticker(GameObject canvas, int index)
    {
        return canvas.transform.Find("MainStoneDecorationMenu/MainStone").GetChild(index).GetComponent<Sticker>();
    }

    /// <summary>
    /// The frame holding the controls is the sticker's first child, and whether it is active
    /// decides if the sticker can still be moved.
    /// </summary>
    static GameObject Frame(Sticker sticker)
    {
        return sticker.transform.GetChild(0).gameObject;
    }

    [Fact]
    public void AStickerIsDraggedInsideTheLimitsAndItsFrameHidesAfterATouch()
    {
        GameObject canvas = Game.Open("MainStoneDecoration");
        Sticker sticker = Sticker(canvas, 0);
        Assert.True(Frame(sticker).activeSelf);

        // The press's x of 500 is past the right limit, so the drop lands at x 200 while y -50 is
        // kept and z is set to 10.
        Host.Press(new Vector3(500, -50, 0));
        sticker.OnDrag(null);
        sticker.OnEndDrag(null);
        Assert.Equal(new Vector3(200, -50, 10), GlobalVariables.DecoratedMainStoneData.stickerPositions[0]);

        Host.RunFrames(150, .02f);
        // The first 150 frames are 3 s. The touch restarts the frame's timer, so after another 3 s
        // the frame is still fully shown, and 1.2 s after that it is gone.
        sticker.OnPointerDown(null);
        Host.RunFrames(150, .02f);
        Assert.True(Frame(sticker).activeSelf);
        Assert.Equal(1f, Frame(sticker).GetComponent<CanvasGroup>().alpha);
        Host.RunFrames(60, .02f);
        Assert.False(Frame(sticker).activeSelf);

        // Hidden, the sticker no longer moves.
        Host.Press(new Vector3(0, 0, 0));
        sticker.OnDrag(null);
        Assert.Equal(new Vector3(200, -50, 10), sticker.transform.position);
    }

    [Fact]
    public void DraggingStopsAtEachLimit()
    {
        Sticker sticker = Sticker(Game.Open("MainStoneDecoration"), 1);
        // Each axis is clamped to -200..200 on its own: (-900, 900) becomes (-200, 200), and a
        // point inside the box is kept as it is.
        Host.Press(new Vector3(-900, 900, 0));
        sticker.OnDrag(null);
        Assert.Equal(new Vector3(-200, 200, 10), sticker.transform.position);
        Host.Press(new Vector3(900, -900, 0));
        sticker.OnDrag(null);
        Assert.Equal(new Vector3(200, -200, 10), sticker.transform.position);
        Host.Press(new Vector3(30, 40, 0));
        sticker.OnDrag(null);
        Assert.Equal(new Vector3(30, 40, 10), sticker.transform.position);
    }

    [Fact]
    public void TheHandleTurnsAndResizesWithinTheLimitsAndApplySavesIt()
    {
        GameObject canvas = Game.Open("MainStoneDecoration");
        Sticker sticker = Sticker(canvas, 0);
        RectTransform rect = sticker.GetComponent<RectTransform>();

        // The handle sets the size from the pointer. A press at x 1.5 gives 150 by 150 with the
        // frame scaled 1.5 times, a far press stops at the 300 cap, and a near one stops at the
        // 100 floor.
        Host.Press(new Vector3(1.5f, 0, 0));
        sticker.PointerDragRotateAndScale();
        Assert.Equal(new Vector2(150, 150), rect.sizeDelta);
        Assert.Equal(new Vector3(1.5f, 1.5f, 1f), Frame(sticker).transform.localScale);
        Host.Press(new Vector3(100, 0, 0));
        sticker.PointerDragRotateAndScale();
        Assert.Equal(new Vector2(300, 300), rect.sizeDelta);
        Host.Press(new Vector3(.2f, .2f, 0));
        sticker.PointerDragRotateAndScale();
        Assert.Equal(new Vector2(100, 100), rect.sizeDelta);
        Assert.Equal(90f, rect.rotation.eulerAngles.z, 3);
        // The Apply button keeps a world rotation of identity even though the sticker has turned
        // 90 degrees.
        Assert.Equal(Quaternion.identity, sticker.transform.Find("StickerControlRect/Apply").rotation);

        // Apply hides the frame and stores the current rotation and size at this sticker's index.
        Game.Click(sticker.gameObject, "StickerControlRect/Apply");
        Assert.False(Frame(sticker).activeSelf);
        Assert.Equal(90f, GlobalVariables.DecoratedMainStoneData.stickerRotations[0].eulerAngles.z, 3);
        Assert.Equal(new Vector2(100, 100), GlobalVariables.DecoratedMainStoneData.stickerDeltaSizes[0]);
    }

    [Fact]
    public void DeleteRemovesTheStickersEntries()
    {
        GameObject canvas = Game.Open("MainStoneDecoration");
        // Deleting sticker 0 removes its entry from all four lists, leaving only the second
        // sticker's, named Heart, at (60, 0, 0).
        Game.Click(Sticker(canvas, 0).gameObject, "StickerControlRect/Delete");
        MainStoneData data = GlobalVariables.DecoratedMainStoneData;
        Assert.Equal("Heart", Assert.Single(data.stickers).name);
        Assert.Equal(new Vector3(60, 0, 0), Assert.Single(data.stickerPositions));
        Assert.Single(data.stickerDeltaSizes);
        Assert.Single(data.stickerRotations);
        // The deleted object leaves the hierarchy only after a frame, and the remaining Sticker1
        // then moves to sibling index 0.
        Host.RunFrame(.02f);
        Transform stone = canvas.transform.Find("MainStoneDecorationMenu/MainStone");
        Assert.Equal(1, stone.childCount);
        Assert.Equal(0, stone.Find("Sticker1").GetSiblingIndex());
    }
}
