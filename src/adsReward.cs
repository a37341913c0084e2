using UnityEngine;

/// <summary>
/// watchVideoForItem names the item a rewarded video unlocks, as screen#category#index.
/// </summary>
public class adsReward : MonoBehaviour
{
    public static string watchVideoForItem;

    /// <summary>
    /// Saves the item's unlock and applies the saved unlocks to the open salon's data, so the item
    /// can be used at once and after the salon is opened again.
    /// </summary>
    public static void UnlockItem()
    {
        PlayerPrefs.SetInt(watchVideoForItem, 1);
        PlayerPrefs.Save();
        MakeUpManager makeUpManager = FindObjectOfType(typeof(MakeUpManager)) as MakeUpManager;
        if (makeUpManager != null)
        {
            makeUpManager.data.LoadDataFromPrefs();
        }
    }
}
