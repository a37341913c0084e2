/*
 * Plays the game's music and sound effects through AudioSource fields assigned on this component,
 * and keeps a sound on/off setting across scenes. Start keeps the object alive between scenes,
 * clears several of those fields, restores the saved SoundOn value and subscribes to scene loads
 * so an on-screen toggle icon follows the setting. Effects are picked by string key through
 * PlaySound and StopSound, while music has its own methods gated by musicOn. Muting acts on the
 * AudioSources of the object's direct children; button clicks and music also check the static
 * flags before playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Shared on/off flags where 1 means on; every check compares with 1, so any other value counts
    /// as off. soundOn is saved under SoundOn by MuteUnmute, while musicOn is assigned only in
    /// Start.
    /// </summary>
    public static int musicOn = 1;
    public static int soundOn = 1;
    
    public AudioSource buttonClick;

    public AudioSource menuMusic;    
    public AudioSource gameplayMusic;
    public AudioSource nameOfGameSound;

    public AudioSource model1Name;
    public AudioSource model2Name;
    public AudioSource model3Name;

    public AudioSource tiaraRoomSound;
    public AudioSource braceletRoomSound;
    public AudioSource makeUpRoomSound;
    public AudioSource earringRoomSound;
    public AudioSource necklaceRoomSound;
    public AudioSource dressUpRoomSound;

    public AudioSource chooseNecklaceModel;
    public AudioSource chooseBraceletModel;
    public AudioSource chooseEarringModel;
    public AudioSource chooseTiaraModel;

    public AudioSource hammeringSound;
    public AudioSource weldingSound;

    public AudioSource rustRemovalSound;

    public AudioSource toolTakeSound;

    public AudioSource moveMenuSound;
    public AudioSource mainStoneIconClickSound;
    public AudioSource colorIconClickSound;

    public AudioSource colorChosenSound;
    public AudioSource returnToJewelryAfterMainStoneDecorationSound;
    public AudioSource sideStonesAndClothesChangeSound;
    public AudioSource makeUpChosenSound;
    
    /// <summary>
    /// Pool for the DressUpShout key. Start writes to entries 0 and 1, so it needs at least two
    /// entries, or Start throws ArgumentOutOfRangeException.
    /// </summary>
    public List<AudioSource> dressUpShouts;

    public static bool forceTurnOff = false;

    private static SoundManager instance;
    /// <summary>
    /// Looked up lazily with FindObjectOfType on first access and then cached. Start never assigns
    /// it. If no SoundManager is active, the getter returns null and searches the scene again on
    /// the next access.
    /// </summary>
    public static SoundManager Instance
    {
        get
        {
            if (instance == null) { instance = FindObjectOfType(typeof(SoundManager)) as SoundManager; }
            return instance;
        }
    }

    private void Start()
    {
        // Keeps this object and its child sources across scene loads, so music keeps playing and
        // the mute state carries over.
        DontDestroyOnLoad(gameObject);
        // While these stay null, the Model1–3, Choose...Model and MainStoneDecorationFinished keys
        // of PlaySound and StopSound fail their null checks and do nothing.
        model1Name = null;
        model2Name = null;
        model3Name = null;

        chooseNecklaceModel = null;
        chooseBraceletModel = null;
        chooseEarringModel = null;
        chooseTiaraModel = null;

        // Clearing the first two shouts means a DressUpShout roll landing on index 0 or 1 plays
        // nothing.
        dressUpShouts[0] = null;
        dressUpShouts[1] = null;

        returnToJewelryAfterMainStoneDecorationSound = null;

        // Both values are read only when SoundOn was saved before. Nothing saves MusicOn, so a
        // missing MusicOn reads as on.
        if (PlayerPrefs.HasKey("SoundOn"))
        {
            musicOn = PlayerPrefs.GetInt("MusicOn", 1);
            // No default is needed because HasKey has already confirmed the key.
            soundOn = PlayerPrefs.GetInt("SoundOn");

            // Without a saved value this block is skipped: soundOn keeps its default of 1 and the
            // children's mute state is left untouched.
            if(soundOn == 1)
            {
                UnmuteAllSounds();
            }
            else
            {
                MuteAllSounds();
            }

        }


        // OnSceneLoad then runs on every later scene load to redraw the toggle icon from soundOn.
        SceneManager.sceneLoaded += OnSceneLoad;
        Screen.sleepTimeout = SleepTimeout.NeverSleep; //aby sa telefon stale netlacil
    }

    /// <summary>
    /// buttonClick must be assigned, since only its clip is null-checked. Checking soundOn here
    /// skips the click outright instead of playing it muted.
    /// </summary>
    public void Play_ButtonClick()
    {
        if (buttonClick.clip != null && soundOn == 1)
        {
            buttonClick.Play();
        }
    }

    public void Play_MenuMusic()
    {
        if (menuMusic.clip != null && musicOn == 1)
        {
            menuMusic.Play();
        }
    }

    /// <summary>
    /// Stops at once, unlike Stop_GameplayMusic, which fades. The musicOn gate applies here too.
    /// </summary>
    public void Stop_MenuMusic()
    {
        if (menuMusic.clip != null && musicOn == 1)
        {
            menuMusic.Stop();
        }
    }

    public void Play_GameplayMusic()
    {
        if (gameplayMusic.clip != null && musicOn == 1)
        {
            gameplayMusic.Play();
        }
    }

    public void Stop_GameplayMusic()
    {
        if (gameplayMusic.clip != null && musicOn == 1)
        {
            // Lowers volume by 0.005 per frame, so a track at volume 1 goes silent after 200
            // frames, about 3.3 seconds at 60 fps. It then stops and gets its volume back.
            StartCoroutine(FadeOut(gameplayMusic, 0.005f));
        }
    }

    /// <summary>
    /// Plays the source for name only when it is assigned, not already playing and has a clip, so
    /// repeated calls never restart a sound that is still going. Unknown names do nothing. soundOn
    /// is not checked here, so silence when sound is off depends on the mute set by MuteAllSounds.
    /// </summary>
    public void PlaySound(string name)
    {

        // Keys do not always match field names. EarringsRoom plays earringRoomSound,
        // SideStonesAndClothesChosen plays sideStonesAndClothesChangeSound, and
        // MainStoneDecorationFinished plays returnToJewelryAfterMainStoneDecorationSound.
        switch(name)
        {
            case "GameName":

                if (nameOfGameSound != null && !nameOfGameSound.isPlaying && nameOfGameSound.clip != null)
                {
                    nameOfGameSound.Play();
                }

            break;

            case "Model1":

                if (model1Name != null && !model1Name.isPlaying && model1Name.clip != null)
                {
                    model1Name.Play();
                }

            break;

            case "Model2":

                if (model2Name != null && !model2Name.isPlaying && model2Name.clip != null)
                {
                    model2Name.Play();
                }

            break;

            case "Model3":

                if (model3Name != null && !model3Name.isPlaying && model3Name.clip != null)
                {
                    model3Name.Play();
                }

            break;

            case "TiaraRoom":

                if (tiaraRoomSound != null && !tiaraRoomSound.isPlaying && tiaraRoomSound.clip != null)
                {
                    tiaraRoomSound.Play();
                }

            break;

            case "BraceletRoom":

                if (braceletRoomSound != null && !braceletRoomSound.isPlaying && braceletRoomSound.clip != null)
                {
                    braceletRoomSound.Play();
                }

            break;

            case "MakeUpRoom":

                if (makeUpRoomSound != null && !makeUpRoomSound.isPlaying && makeUpRoomSound.clip != null)
                {
                    makeUpRoomSound.Play();
                }

            break;

            case "DressUpRoom":

                if (dressUpRoomSound != null && !dressUpRoomSound.isPlaying && dressUpRoomSound.clip != null)
                {
                    dressUpRoomSound.Play();
                }

            break;

            case "NecklaceRoom":

                if (necklaceRoomSound != null && !necklaceRoomSound.isPlaying && necklaceRoomSound.clip != null)
                {
                    necklaceRoomSound.Play();
                }

            break;

            case "EarringsRoom":

                if (earringRoomSound != null && !earringRoomSound.isPlaying && earringRoomSound.clip != null)
                {
                    earringRoomSound.Play();
                }

            break;

            case "ChooseBraceletModel":

            if (chooseBraceletModel != null && !chooseBraceletModel.isPlaying && chooseBraceletModel.clip != null)
                {
                    chooseBraceletModel.Play();
                }

            break;

            case "ChooseTiaraModel":

                if (chooseTiaraModel != null && !chooseTiaraModel.isPlaying && chooseTiaraModel.clip != null)
                {
                    chooseTiaraModel.Play();
                }

            break;

            case "ChooseNecklaceModel":

                if (chooseNecklaceModel != null && !chooseNecklaceModel.isPlaying && chooseNecklaceModel.clip != null)
                {
                    chooseNecklaceModel.Play();
                }

            break;

            case "ChooseEarringsModel":

                if (chooseEarringModel != null && !chooseEarringModel.isPlaying && chooseEarringModel.clip != null)
                {
                    chooseEarringModel.Play();
                }

            break;

            case "Hammering":

                if (hammeringSound != null && !hammeringSound.isPlaying && hammeringSound.clip != null)
                {
                    hammeringSound.Play();
                }

            break;

            case "Welding":

                if (weldingSound != null && !weldingSound.isPlaying && weldingSound.clip != null)
                {
                    weldingSound.Play();
                }

            break;

            case "RustRemoval":

                if (rustRemovalSound != null && !rustRemovalSound.isPlaying && rustRemovalSound.clip != null)
                {
                    rustRemovalSound.Play();
                }

            break;

            case "ToolTake":

                if (toolTakeSound != null && !toolTakeSound.isPlaying && toolTakeSound.clip != null)
                {
                    toolTakeSound.Play();
                }

            break;

            case "MoveMenu":

                if (moveMenuSound != null && !moveMenuSound.isPlaying && moveMenuSound.clip != null)
                {
                    moveMenuSound.Play();
                }

            break;

            case "MainStoneIconClick":

                if (mainStoneIconClickSound != null && !mainStoneIconClickSound.isPlaying && mainStoneIconClickSound.clip != null)
                {
                    mainStoneIconClickSound.Play();
                }

            break;

            case "ColorIconClick":

                if (colorIconClickSound != null && !colorIconClickSound.isPlaying && colorIconClickSound.clip != null)
                {
                    colorIconClickSound.Play();
                }

            break;

            case "ColorChosen":

                if (colorChosenSound != null && !colorChosenSound.isPlaying && colorChosenSound.clip != null)
                {
                    colorChosenSound.Play();
                }

            break;

            case "MainStoneDecorationFinished":

                if (returnToJewelryAfterMainStoneDecorationSound != null && !returnToJewelryAfterMainStoneDecorationSound.isPlaying && returnToJewelryAfterMainStoneDecorationSound.clip != null)
                {
                    returnToJewelryAfterMainStoneDecorationSound.Play();
                }

            break;

            case "MakeUpChosen":

                if (makeUpChosenSound != null && !makeUpChosenSound.isPlaying && makeUpChosenSound.clip != null)
                {
                    makeUpChosenSound.Play();
                }

            break;

            case "SideStonesAndClothesChosen":

                if (sideStonesAndClothesChangeSound != null && !sideStonesAndClothesChangeSound.isPlaying && sideStonesAndClothesChangeSound.clip != null)
                {
                    sideStonesAndClothesChangeSound.Play();
                }

            break;

            case "DressUpShout":

            // Integer Random.Range excludes its upper bound, so this yields 0 to 9 and only 6 to 9
            // pass. That gives a 40% chance that a shout is attempted at all.
            if(UnityEngine.Random.Range(0, 10) > 5)
            {
                

                // Picks from 0 to Count - 1. With four entries, 2 or 3 plays a shout, while 0 or 1
                // hits a cleared slot and stays silent.
                int randomIndex = UnityEngine.Random.Range(0, dressUpShouts.Count);

                if(dressUpShouts[randomIndex] != null && !dressUpShouts[randomIndex].isPlaying && dressUpShouts[randomIndex].clip != null)
                {
                    dressUpShouts[randomIndex].Play();
                }
            }

            break;
        }
    }

    /// <summary>
    /// Waits 0.2 s of scaled game time before stopping, so a sound restarted within that window is
    /// still stopped. Several cases skip the null check PlaySound uses, so those sources must be
    /// assigned; Welding and RustRemoval call Stop with no check at all. No DressUpShout case
    /// exists, so shouts are not stopped here.
    /// </summary>
    IEnumerator stopSound(string name)
    {
        yield return new WaitForSeconds(0.2f);

        switch(name)
        {
            case "GameName":

                if (nameOfGameSound.isPlaying && nameOfGameSound.clip != null)
                {
                    nameOfGameSound.Stop();
                }

            break;

            case "Model1":

                if(model1Name != null && model1Name.isPlaying && model1Name.clip != null)
                {
                    model1Name.Stop();
                }

            break;

            case "Model2":

                if (model2Name != null && model2Name.isPlaying && model2Name.clip != null)
                {
                    model2Name.Stop();
                }

            break;

            case "Model3":

                if (model3Name != null && model3Name.isPlaying && model3Name.clip != null)
                {
                    model3Name.Stop();
                }

            break;

            case "TiaraRoom":

                if (tiaraRoomSound.isPlaying && tiaraRoomSound.clip != null)
                {
                    tiaraRoomSound.Stop();
                }

            break;

            case "BraceletRoom":

                if (braceletRoomSound.isPlaying && braceletRoomSound.clip != null)
                {
                    braceletRoomSound.Stop();
                }

            break;

            case "MakeUpRoom":

                if (makeUpRoomSound.isPlaying && makeUpRoomSound.clip != null)
                {
                    makeUpRoomSound.Stop();
                }

            break;

            case "DressUpRoom":

                if (dressUpRoomSound.isPlaying && dressUpRoomSound.clip != null)
                {
                    dressUpRoomSound.Stop();
                }

            break;

            case "NecklaceRoom":

                if (necklaceRoomSound.isPlaying && necklaceRoomSound.clip != null)
                {
                    necklaceRoomSound.Stop();
                }

            break;

            case "EarringsRoom":

                if (earringRoomSound.isPlaying && earringRoomSound.clip != null)
                {
                    earringRoomSound.Stop();
                }

            break;

            case "ChooseBraceletModel":

                if (chooseBraceletModel != null && chooseBraceletModel.isPlaying && chooseBraceletModel.clip != null)
                {
                    chooseBraceletModel.Stop();
                }

            break;

            case "ChooseTiaraModel":

                if (chooseTiaraModel != null && chooseTiaraModel.isPlaying && chooseTiaraModel.clip != null)
                {
                    chooseTiaraModel.Stop();
                }

            break;

            case "ChooseNecklaceModel":

                if (chooseNecklaceModel != null && chooseNecklaceModel.isPlaying && chooseNecklaceModel.clip != null)
                {
                    chooseNecklaceModel.Stop();
                }

            break;

            case "ChooseEarringsModel":

                if (chooseEarringModel != null && chooseEarringModel.isPlaying && chooseEarringModel.clip != null)
                {
                    chooseEarringModel.Stop();
                }

            break;

            case "Hammering":

                if (hammeringSound.isPlaying && hammeringSound.clip != null)
                {
                    hammeringSound.Stop();
                }

            break;

            case "Welding":

                weldingSound.Stop();

            break;

            case "RustRemoval":

                rustRemovalSound.Stop();

            break;

            case "ToolTake":

                if (toolTakeSound.isPlaying && toolTakeSound.clip != null)
                {
                    toolTakeSound.Stop();
                }

            break;

            case "MoveMenu":

                if (moveMenuSound.isPlaying && moveMenuSound.clip != null)
                {
                    moveMenuSound.Stop();
                }

            break;

            case "MainStoneIconClick":

                if (mainStoneIconClickSound.isPlaying && mainStoneIconClickSound.clip != null)
                {
                    mainStoneIconClickSound.Stop();
                }

            break;

            case "ColorIconClick":

                if (colorIconClickSound.isPlaying && colorIconClickSound.clip != null)
                {
                    colorIconClickSound.Stop();
                }

            break;

            case "ColorChosen":

                if (colorChosenSound.isPlaying && colorChosenSound.clip != null)
                {
                    colorChosenSound.Stop();
                }

            break;

            case "MainStoneDecorationFinished":

                if (returnToJewelryAfterMainStoneDecorationSound != null && returnToJewelryAfterMainStoneDecorationSound.isPlaying
                    && returnToJewelryAfterMainStoneDecorationSound.clip != null)
                {
                    returnToJewelryAfterMainStoneDecorationSound.Stop();
                }

            break;

            case "MakeUpChosen":

                if (makeUpChosenSound.isPlaying && makeUpChosenSound.clip != null)
                {
                    makeUpChosenSound.Stop();
                }

            break;

            case "SideStonesAndClothesChosen":

                if (sideStonesAndClothesChangeSound.isPlaying && sideStonesAndClothesChangeSound.clip != null)
                {
                    sideStonesAndClothesChangeSound.Stop();
                }

            break;
        }
    }

    public void StopSound(string name)
    {
        // Returns at once. The stop happens 0.2 s later in the coroutine, which Unity cancels if
        // this GameObject is deactivated or destroyed first.
        StartCoroutine(stopSound(name));
    }

    /// <summary>
    /// time is the volume step per frame, not a duration. MoveTowards never overshoots, so volume
    /// lands exactly on 0 and the loop ends; volume 0.5 with step 0.005 takes 100 frames.
    /// </summary>
    IEnumerator FadeOut(AudioSource sound, float time)
    {
        float originalVolume = sound.volume;

        while (sound.volume != 0)
        {
            sound.volume = Mathf.MoveTowards(sound.volume, 0, time);
            yield return null;
        }

        sound.Stop();
        // Restores the level so the next Play of this source is not silent.
        sound.volume = originalVolume;
    }
    
    public void MuteUnmute() //vypnut alebo zapnut sound
    {
        // Flips soundOn, applies it to the child sources and saves it under SoundOn so Start
        // restores it on the next launch. It also updates the icon when the current scene has an
        // object named SoundOnOff.
        if(soundOn == 1)
        {
            soundOn = 0;

            MuteAllSounds();            

            GameObject soundOnOff = GameObject.Find("SoundOnOff");

            if(soundOnOff != null)
            {
                // transform.Find returns null without a child named IconOff, so any SoundOnOff
                // object needs that child or this line throws.
                soundOnOff.transform.Find("IconOff").gameObject.SetActive(true);
            }

            PlayerPrefs.SetInt("SoundOn", soundOn);
        }
        else
        {
            soundOn = 1;

            UnmuteAllSounds();            

            GameObject soundOnOff = GameObject.Find("SoundOnOff");

            if (soundOnOff != null)
            {
                soundOnOff.transform.Find("IconOff").gameObject.SetActive(false);
            }

            PlayerPrefs.SetInt("SoundOn", soundOn);
        }
    }

    public void MuteAllSounds()
    {
        // Only direct children are visited, not this object or deeper descendants. Each child
        // needs an AudioSource, because GetComponent otherwise returns null and setting mute
        // throws. Muted sources keep playing silently.
        foreach(Transform child in transform)
        {
            child.GetComponent<AudioSource>().mute = true;
        }
    }

    public void UnmuteAllSounds()
    {
        foreach (Transform child in transform)
        {
            child.GetComponent<AudioSource>().mute = false;
        }
    }

    void OnSceneLoad(Scene scene, LoadSceneMode sm) //ak je vypnuty zvuk, prepinac ma byt defaultne vypnuty
    {
        // Looked up by name after each load. When no active SoundOnOff exists, nothing happens.
        GameObject soundOnOff = GameObject.Find("SoundOnOff");

        if (soundOnOff != null)
        {
            if (soundOn == 1)
            {
                soundOnOff.transform.Find("IconOff").gameObject.SetActive(false);
            }
            else
            {
                soundOnOff.transform.Find("IconOff").gameObject.SetActive(true);
            }            
        }
    }
}
