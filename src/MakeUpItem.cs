using UnityEngine;

/// <summary>
/// Blush and eye shadow use color. A lipstick shows sprite on the face and itemScrollSprite in the
/// item scroll.
/// </summary>
[System.Serializable]
public class MakeUpItem : DressUpItem
{
    public Color color;
    public Sprite itemScrollSprite;
}
