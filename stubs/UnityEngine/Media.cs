// Stand-in for the Unity engine (UnityEngine): sound and on-screen text keep their state only;
// a sound that plays is printed, as a person would hear it.
namespace UnityEngine
{
    public enum TextAlignment { Left, Center, Right }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Debug.Log("Sound: " + (clip == null ? "none" : clip.name)); }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public TextAlignment alignment;
        public TextAnchor anchor;

        public override string Describe() { return "\"" + text + "\""; }
    }
}
