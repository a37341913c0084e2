using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on each jewelry prefab. The lists point at the piece's own children, so on an instantiated
/// copy they point into that copy.
/// </summary>
public class Jewelry : MonoBehaviour
{
    public List<Transform> mainStoneHolders;
    public List<Image> sideStones1;
    public List<Image> sideStones2;
    public List<Image> baseParts;

    /// <summary>
    /// Puts a copy of the main stone in each main stone place, with the stickers at their saved
    /// position, size and rotation.
    /// </summary>
    public void SetMainStones(MainStoneData mainStoneData)
    {
        foreach (Transform holder in mainStoneHolders)
        {
            GameObject mainStone = Instantiate(mainStoneData.mainStonePrefab);
            mainStone.transform.SetParent(holder, false);
            for (int i = 0; i < mainStoneData.stickers.Count; i++)
            {
                GameObject sticker = new GameObject("Sticker");
                sticker.transform.SetParent(mainStone.transform, false);
                sticker.AddComponent<Image>().sprite = mainStoneData.stickers[i];
                RectTransform stickerRect = sticker.GetComponent<RectTransform>();
                stickerRect.anchoredPosition3D = mainStoneData.stickerPositions[i];
                stickerRect.sizeDelta = mainStoneData.stickerDeltaSizes[i];
                stickerRect.rotation = mainStoneData.stickerRotations[i];
            }
        }
        Jewelry second = SecondEarring();
        if (second != null)
        {
            second.SetMainStones(mainStoneData);
        }
    }

    public void SetSideStones1(Sprite sideStone)
    {
        foreach (Image stone in sideStones1)
        {
            stone.sprite = sideStone;
        }
        Jewelry second = SecondEarring();
        if (second != null)
        {
            second.SetSideStones1(sideStone);
        }
    }

    public void SetSideStones2(Sprite sideStone)
    {
        foreach (Image stone in sideStones2)
        {
            stone.sprite = sideStone;
        }
        Jewelry second = SecondEarring();
        if (second != null)
        {
            second.SetSideStones2(sideStone);
        }
    }

    public void ChangeBaseColor(Color color)
    {
        foreach (Image part in baseParts)
        {
            part.color = color;
        }
        Jewelry second = SecondEarring();
        if (second != null)
        {
            second.ChangeBaseColor(color);
        }
    }

    /// <summary>
    /// The right earring's Jewelry when this is a left earring, else null.
    /// </summary>
    private Jewelry SecondEarring()
    {
        JewelryEarring earring = GetComponent<JewelryEarring>();
        if (earring != null && earring.secondEarring != null)
        {
            return earring.secondEarring.GetComponent<Jewelry>();
        }
        return null;
    }
}
