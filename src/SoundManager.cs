using System.Collections.Generic;

/// <summary>
/// Plays the game's music, sounds and voices. Sounds are blank placeholders here: nothing is
/// heard, but the music keeps the name of what it plays.
/// </summary>
public class SoundManager
{
    /// <summary>A sound being played and what it plays.</summary>
    public class SoundPlayer
    {
        public SoundData sldata = new SoundData();
    }

    public class SoundData
    {
        public string name = string.Empty;
    }

    public SoundPlayer BgmPlayer = new SoundPlayer();

    /// <summary>The sounds playing now: none, as nothing is heard.</summary>
    public List<SoundPlayer> PlayerList = new List<SoundPlayer>();

    public void PlayBgm(string pName, string pPath, bool bOnce)
    {
        BgmPlayer.sldata.name = pName;
    }

    public void PlaySound(string pName, string pPath = "ResDATA/SOUND", bool bOnly = false) { }

    public void PlayVoice(string pName, string pPack, bool bOnly) { }

    public void PlayClickNext() { }

    public void PlayClickCancel() { }

    public void PlayClickDoor() { }

    public void PlayLvUpTake() { }

    public void PlayFacilitieClose() { }
}
