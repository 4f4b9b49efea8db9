using UnityEngine;

/// <summary>
/// Loads the game's resources from its web server (URL): pictures for announcements and
/// banners, and the terms of use, which it starts fetching when made.
/// </summary>
public class WWWResLoader
{
    /// <summary>Called with what was loaded.</summary>
    public delegate void LoadResBack(object obj);

    /// <summary>The terms of use; the title task waits for them and asks the player to agree.</summary>
    public static WWW m_Agreement;

    public string URL = "http://127.0.0.1/res/";

    public WWWResLoader()
    {
        m_Agreement = new WWW(URL + "agreement.txt");
    }
}
