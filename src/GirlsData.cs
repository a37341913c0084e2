using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The girls the player can choose, with the look each starts with in the salon.
/// </summary>
public class GirlsData : ScriptableObject
{
    public List<Character> characters;
    public int selectedGirlIndex;

    /// <summary>
    /// Takes the girl chosen on the home screen when one was saved, else keeps selectedGirlIndex.
    /// </summary>
    public void LoadDataFromPrefs()
    {
        if (PlayerPrefs.HasKey("SelectedGirl"))
        {
            selectedGirlIndex = PlayerPrefs.GetInt("SelectedGirl");
        }
    }

    /// <summary>
    /// A girl without a sprite keeps what the salon already shows for that part.
    /// </summary>
    [System.Serializable]
    public class Character
    {
        public Sprite eye;
        public Sprite defaultEyeBrow;
        public Sprite defaultHair;
        public Color defaultBlush;
        public Color defaultEyeShadow;
        public EyeLash defaultEyeLash;
    }
}
