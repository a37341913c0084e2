/// <summary>
/// The type picks the lash pair: Top shows the EyeLash objects, every other type EyeLash2.
/// </summary>
[System.Serializable]
public class EyeLash : DressUpItem
{
    public EyeLashType type;
}
