using UnityEngine;


/////////////////////////////////////////////////////////
//
//this scripts for Sensitivity Slider Init
//
/////////////////////////////////////////////////////////
public class SensitivitySliderInit : MonoBehaviour
{
    UISlider     mSlider;

	// Use this for initialization
	void Awake()
	{
        mSlider = gameObject.GetComponent<UISlider>();
        // 3.2 is the default when no value is saved.
        float factorValue = PlayerPrefs.GetFloat("Sensitivity", 3.2f);
        
        //sensivity scale:1.0f ~ 7.0f        
        mSlider.sliderValue = (factorValue - 1f) / 6f;                
	}

    void Start()
    {
        float factorValue = PlayerPrefs.GetFloat("Sensitivity", 3.2f);

        //sensivity scale:1.0f ~ 7.0f        
        mSlider.sliderValue = (factorValue - 1f) / 6f;                
    }
	
	// Update is called once per frame
	void Update()
	{
        // The slider is forced from the saved value every frame, so a drag only holds if something
        // else saves the new value to "Sensitivity".
        float factorValue = PlayerPrefs.GetFloat("Sensitivity", 3.2f);
        
        //sensivity scale:1.0f ~ 7.0f        
        mSlider.sliderValue = (factorValue - 1f) / 6f;                
	}
}
