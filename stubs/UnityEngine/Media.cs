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
        public AudioClip clip;
        public bool loop;

        public void PlayOneShot(AudioClip clip) { Debug.Log("Sound: " + (clip == null ? "none" : clip.name)); }

        public void Play() { PlayOneShot(clip); }

        public void Stop() { }
    }

    public class AudioListener : Behaviour
    {
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    /// <summary>Keeps which clip runs.</summary>
    public class Animation : Behaviour
    {
        public WrapMode wrapMode;
        public string playing;

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        public void Stop() { playing = null; }

        public void Stop(string name)
        {
            if (playing == name) playing = null;
        }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public TextAlignment alignment;
        public TextAnchor anchor;

        public override string Describe() { return "\"" + text + "\""; }
    }
}
