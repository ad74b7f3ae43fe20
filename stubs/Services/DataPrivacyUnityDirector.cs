// Stand-in for the analytics privacy plug-in: it opens the page where a player sees the personal
// data the analytics service holds.
using UnityEngine;

public class DataPrivacyUnityDirector
{
    public static readonly DataPrivacyUnityDirector Instance = new DataPrivacyUnityDirector();

    public void OpenDataPrivacyUrl()
    {
        Application.OpenURL("https://unity3d.com/legal/privacy-policy");
    }
}
