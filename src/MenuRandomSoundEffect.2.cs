using UnityEngine;

/////////////////////////////////////////////////////////
//
//this scripts for CRMenu Scene(Only another random sound Mix With Main Meun BGM)
//
/////////////////////////////////////////////////////////
public class MenuRandomSoundEffect : MonoBehaviour {
    
    /// <summary>
    /// Needs at least three clips; indices 0 to 2 are used by the play helpers below.
    /// </summary>
    public AudioClip[] mSoundEffects;
    
    private void SoundEffectPlay_1()
    {
        audio.PlayOneShot(mSoundEffects[0]);
    }
    
    private void SoundEffectPlay_2()
    {
        audio.PlayOneShot(mSoundEffects[1]);
    }
    
    private void SoundEffectPlay_3()
    {
        audio.PlayOneShot(mSoundEffects[2]);
    }
    
    private void RandomSoundEffectPlay()
    {
        // Checked once every 32 frames. Random.Range(1,4) returns 1 to 3, so the outer test passes
        // one time in three, then one of three clips is picked evenly.
        if(Time.frameCount%32 == 0)
            if(Random.Range(1,4) > 2)
            switch(Random.Range(1,4))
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
                
                default:
                break;
            }
    }
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Driven by frame count, so the average gap between effects depends on frame rate.
        RandomSoundEffectPlay();
	}
}
