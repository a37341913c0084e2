/*
 * Checks that the make-up salon dresses the head with jewelry made earlier. PlayerPrefs hold the
 * piece, side-stone and base-colour indices for each kind, and GlobalVariables hold the main-stone
 * data and its stickers. Each test resets, writes these keys, and then Game.Load runs the scene's
 * start. The assertions then read the pieces spawned under the head holders.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JewelryTests
{
    /// <summary>
    /// The four sticker lists get one entry per sticker, so they stay index-aligned. With no
    /// stickers they stay empty, which gives a bare main stone, as the earrings expect.
    /// </summary>
    static MainStoneData Stone(params Sprite[] stickers)
    {
        MainStoneData data = new MainStoneData { mainStonePrefab = Scenes.mainStonePrefab };
        foreach (Sprite sticker in stickers)
        {
            data.stickers.Add(sticker);
            data.stickerPositions.Add(new Vector3(4, 6, 0));
            data.stickerDeltaSizes.Add(new Vector2(20, 30));
            // Read back below through eulerAngles.z as 30 degrees, within three decimals.
            data.stickerRotations.Add(Quaternion.Euler(0, 0, 30));
        }
        return data;
    }

    /// <summary>
    /// Fails unless exactly one piece was spawned under the holder, so a missing or doubled piece
    /// is caught here.
    /// </summary>
    static Jewelry Worn(GameObject canvas, string place)
    {
        Transform holder = canvas.transform.Find(Scenes.HeadPath + "/" + place);
        Assert.Equal(1, holder.childCount);
        return holder.GetChild(0).GetComponent<Jewelry>();
    }

    [Fact]
    public void TheSalonPutsOnTheJewelryMadeBefore()
    {
        Game.Reset();
        PlayerPrefs.SetInt("Necklace", 0);
        // With these indices the test expects Emerald at sideStones1[1], Ruby at sideStones2[0]
        // and the second base colour on the base part.
        PlayerPrefs.SetInt("SideStones1Necklace", 1);
        PlayerPrefs.SetInt("SideStones2Necklace", 0);
        PlayerPrefs.SetInt("BaseColorNecklace", 1);
        // Only the piece key is set for the tiara, and its stone data is the empty one from Reset.
        // The tiara therefore appears with an empty main-stone holder and side stones that have no
        // sprite.
        PlayerPrefs.SetInt("Tiara", 0);
        PlayerPrefs.SetInt("Earrings", 0);
        // No SideStones2Earring key is set, and the earrings' second and third children are
        // expected to be inactive.
        PlayerPrefs.SetInt("SideStones1Earring", 0);
        PlayerPrefs.SetInt("BaseColorEarring", 0);
        GlobalVariables.necklaceMainStoneData = Stone(new Sprite("Star"));
        GlobalVariables.earringMainStoneData = Stone();
        GameObject canvas = Game.Load("MakeUpSalon");

        Jewelry necklace = Worn(canvas, "Necklace");
        Assert.Equal("Emerald", necklace.sideStones1[1].sprite.name);
        Assert.Equal("Ruby", necklace.sideStones2[0].sprite.name);
        Game.SameColor(Scenes.jewelryData.baseColors[1].baseColor, necklace.baseParts[0].color);
        // The holder's first child is the cloned main stone, and the sticker is that stone's first
        // child.
        Transform sticker = necklace.mainStoneHolders[0].GetChild(0).GetChild(0);
        Assert.Equal("Star", sticker.GetComponent<Image>().sprite.name);
        Assert.Equal(new Vector3(4, 6, 0), sticker.GetComponent<RectTransform>().anchoredPosition3D);
        Assert.Equal(new Vector2(20, 30), sticker.GetComponent<RectTransform>().sizeDelta);
        Assert.Equal(30f, sticker.rotation.eulerAngles.z, 3);
        // The prefab asset itself is not changed.
        Assert.Null(Scenes.jewelryData.necklacePrefabs[0].piece.GetComponent<Jewelry>().sideStones1[1].sprite);

        Jewelry tiara = Worn(canvas, "Tiara");
        Assert.Equal(0, tiara.mainStoneHolders[0].childCount);
        Assert.Null(tiara.sideStones1[0].sprite);

        Jewelry left = Worn(canvas, "EarringLeft");
        Jewelry right = Worn(canvas, "EarringRight");
        // One set of Earring keys dresses both the left and the right earring the same way.
        foreach (Jewelry earring in new[] { left, right })
        {
            Assert.False(earring.transform.GetChild(1).gameObject.activeSelf);
            Assert.False(earring.transform.GetChild(2).gameObject.activeSelf);
            Assert.Equal("Ruby", earring.sideStones1[0].sprite.name);
            Game.SameColor(Scenes.jewelryData.baseColors[0].baseColor, earring.baseParts[0].color);
            Assert.Equal("MainStone(Clone)", earring.mainStoneHolders[0].GetChild(0).name);
        }
    }

    [Fact]
    public void StoneAndColorKeysNeedTheirPieceKey()
    {
        Game.Reset();
        PlayerPrefs.SetInt("SideStones1Necklace", 1);
        PlayerPrefs.SetInt("BaseColorTiara", 0);
        PlayerPrefs.SetInt("SideStones2Earring", 0);
        GlobalVariables.necklaceMainStoneData = Stone(new Sprite("Star"));
        GameObject canvas = Game.Load("MakeUpSalon");
        foreach (string place in new[] { "Necklace", "Tiara", "EarringLeft", "EarringRight" })
        {
            Assert.Equal(0, canvas.transform.Find(Scenes.HeadPath + "/" + place).childCount);
        }
    }
}
