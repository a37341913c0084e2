using UnityEngine;

/// <summary>
/// One entry of a salon list. Items are classes, so the salon's buttons capture them and find them
/// again by reference.
/// </summary>
[System.Serializable]
public class DressUpItem
{
    public Sprite sprite;
    public bool unlocked;
}
