using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The jewelry pieces, side stones and base colours. Saved picks are indexes into these lists.
/// </summary>
public class JewelryData : ScriptableObject
{
    public List<Piece> necklacePrefabs;
    public List<Piece> tiarasPrefabs;
    public List<Piece> earringsPrefabs;
    public List<SideStone> sideStones;
    public List<BaseColor> baseColors;

    [System.Serializable]
    public class Piece
    {
        public GameObject piece;
    }

    [System.Serializable]
    public class SideStone
    {
        public Sprite sideStone;
    }

    [System.Serializable]
    public class BaseColor
    {
        public Color baseColor;
    }
}
