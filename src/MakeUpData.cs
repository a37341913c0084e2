using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The salon's item lists. A pick is saved as the item's index in its list, and an unlock under
/// MakeUpSalon#category#index, the name the salon writes into adsReward.watchVideoForItem.
/// </summary>
public class MakeUpData : ScriptableObject
{
    public List<DressUpItem> hairs;
    public List<MakeUpItem> blushes;
    public List<MakeUpItem> eyeShadowColors;
    public List<MakeUpItem> lips;
    public List<EyeLash> eyeLashes;

    /// <summary>
    /// Marks unlocked each item whose unlock was saved. The others keep the state they have.
    /// </summary>
    public void LoadDataFromPrefs()
    {
        LoadUnlocks(hairs, "Hairs");
        LoadUnlocks(blushes, "Blushes");
        LoadUnlocks(eyeShadowColors, "EyeShadows");
        LoadUnlocks(eyeLashes, "Mascaras");
        LoadUnlocks(lips, "Lipsticks");
    }

    private static void LoadUnlocks(IReadOnlyList<DressUpItem> items, string category)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (PlayerPrefs.HasKey("MakeUpSalon#" + category + "#" + i))
            {
                items[i].unlocked = true;
            }
        }
    }
}
