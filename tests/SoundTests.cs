/*
 * Drives the home and salon scenes through the game host and checks the shared SoundManager: named
 * effects that stop after a delay, music that fades out, and a mute switch saved in PlayerPrefs
 * under SoundOn. Each test reaches the manager through SoundManager.Instance after opening a
 * scene, and time passes only through Host.RunFrames.
 */
using UnityEngine;
using Xunit;

public class SoundTests
{
    [Fact]
    public void ANamedSoundPlaysAndStopsAFifthOfASecondLater()
    {
        MenuManager menus = Game.Open("HomeScene").GetComponent<MenuManager>();
        SoundManager sounds = SoundManager.Instance;
        menus.PlaySound("MakeUpChosen");
        Assert.True(sounds.makeUpChosenSound.isPlaying);
        menus.StopSound("MakeUpChosen");
        // Five frames of 0.02 s make 0.1 s, so the sound must still be playing; six more frames
        // reach 0.22 s, which is past a fifth of a second.
        Host.RunFrames(5, .02f);
        Assert.True(sounds.makeUpChosenSound.isPlaying);
        Host.RunFrames(6, .02f);
        Assert.False(sounds.makeUpChosenSound.isPlaying);

        // Start took the model names away, so they stay silent.
        menus.PlaySound("Model1");
        Assert.Null(sounds.model1Name);
        menus.PlayButtonClick();
        Assert.True(sounds.buttonClick.isPlaying);
    }

    [Fact]
    public void MusicPlaysAndFadesOut()
    {
        Game.Open("HomeScene");
        SoundManager sounds = SoundManager.Instance;
        sounds.Play_MenuMusic();
        Assert.True(sounds.menuMusic.isPlaying);
        sounds.Play_GameplayMusic();
        sounds.Stop_GameplayMusic();
        // 100 frames of 0.02 s are 2 s, where the volume must sit near half. 101 more frames reach
        // 4.02 s, when playback has stopped and the volume is back at 1 for the next start.
        Host.RunFrames(100, .02f);
        Assert.True(sounds.gameplayMusic.isPlaying);
        Assert.InRange(sounds.gameplayMusic.volume, .4f, .6f);
        Host.RunFrames(101, .02f);
        Assert.False(sounds.gameplayMusic.isPlaying);
        Assert.Equal(1f, sounds.gameplayMusic.volume);
    }

    [Fact]
    public void MuteUnmuteActsOnEverySourceAndIsKeptAcrossScenesAndStarts()
    {
        GameObject canvas = Game.Open("HomeScene");
        Game.Click(canvas, "SoundOnOff");
        SoundManager sounds = SoundManager.Instance;
        foreach (AudioSource source in sounds.GetComponentsInChildren<AudioSource>())
        {
            Assert.True(source.mute);
        }
        Assert.True(canvas.transform.Find("SoundOnOff/IconOff").gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
        // While everything is muted, asking for a click must not start it.
        sounds.Play_ButtonClick();
        Assert.False(sounds.buttonClick.isPlaying);

        // The sound manager outlives the scene and sets the new scene's icon.
        canvas = Game.Load("MakeUpSalon");
        Assert.True(SoundManager.Instance == sounds);
        Assert.True(canvas.transform.Find("SoundOnOff/IconOff").gameObject.activeSelf);
        Game.Click(canvas, "SoundOnOff");
        Assert.False(sounds.menuMusic.mute);
        Assert.False(canvas.transform.Find("SoundOnOff/IconOff").gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));

        // A reset with SoundOn saved as 0 checks that a new manager reads the saved setting when
        // it starts.
        Game.Reset();
        PlayerPrefs.SetInt("SoundOn", 0);
        Game.Load("HomeScene");
        Assert.True(SoundManager.Instance.menuMusic.mute);
    }

    [Fact]
    public void MusicPlaysWhenSoundIsOnAndMusicOnWasNeverSaved()
    {
        Game.Reset();
        PlayerPrefs.SetInt("SoundOn", 1);
        // A musicOn of 0 must not silence the menu music when SoundOn is 1.
        SoundManager.musicOn = 0;
        Game.Load("HomeScene");
        SoundManager.Instance.Play_MenuMusic();
        Assert.True(SoundManager.Instance.menuMusic.isPlaying);
    }
}
