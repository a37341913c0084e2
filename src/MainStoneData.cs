using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A main stone and the stickers put on it. The four sticker lists run in parallel, one entry a
/// sticker.
/// </summary>
[System.Serializable]
public class MainStoneData
{
    public GameObject mainStonePrefab;
    public List<Sprite> stickers = new List<Sprite>();
    public List<Vector3> stickerPositions = new List<Vector3>();
    public List<Vector2> stickerDeltaSizes = new List<Vector2>();
    public List<Quaternion> stickerRotations = new List<Quaternion>();
}
