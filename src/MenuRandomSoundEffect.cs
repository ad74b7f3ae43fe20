/*
 * Plays random menu sounds now and then through this object's AudioSource, checking on every frame
 * whether to play.
 */
using UnityEngine;

public class MenuRandomSoundEffect : MonoBehaviour
{
    public AudioClip[] mSoundEffects;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        RandomSoundEffectPlay();
    }

    //======================================================

    private void SoundEffectPlay_1()
    {
        GetComponent<AudioSource>().PlayOneShot(mSoundEffects[0]);
    }

    private void SoundEffectPlay_2()
    {
        GetComponent<AudioSource>().PlayOneShot(mSoundEffects[1]);
    }

    private void SoundEffectPlay_3()
    {
        GetComponent<AudioSource>().PlayOneShot(mSoundEffects[2]);
    }

    private void RandomSoundEffectPlay()
    {
        // Integer Random.Range excludes its top, so the >2 test passes one time in three on every
        // 32nd frame. The inner roll then picks clip 1, 2 or 3 evenly, so case 4 is never reached,
        // and mSoundEffects needs at least three clips.
        if ((Time.frameCount % 32) == 0 && Random.Range(1, 4) > 2)
        {
            switch (Random.Range(1, 4))
            {
                case 1:
                    SoundEffectPlay_1();
                    break;
                case 2:
                    SoundEffectPlay_2();
                    break;
                case 3:
                    SoundEffectPlay_3();
                    break;
                case 4:
                    break;
                default:
                    break;
            }
        }
    }
}
