/*
 * Forwards a HUD button click to UICRSceneDirector, choosing the action from buttonName set in the
 * inspector; disabled components ignore clicks.
 */
using UnityEngine;

public  class UICRSceneBtnEvent : MonoBehaviour {

    public enum ButtonName
    {
        Nil,
        OpenOnePotion,//打开一个
        UsinPotion,//使用一个
        ChangeView,//切换视角
        Food,//食物
    }

    public ButtonName buttonName ;

    void OnClick()
    {
        if (!enabled)
        {
            return;
        }
        switch (buttonName)
        {
            case ButtonName.OpenOnePotion:
                UICRSceneDirector.mInstance.OpenOnePotionBtnPressed();
                break;
            case ButtonName.UsinPotion:
                UICRSceneDirector.mInstance.UsingPotionBtnPressed();
                break;
            case ButtonName.ChangeView:
                UICRSceneDirector.mInstance.GenChangeViewEvent();
                break;
            case ButtonName.Food:
                // The GameObject's name is the food index, e.g. a button named 2 selects
                // PropFood2; a name that is not an integer makes int.Parse throw a
                // FormatException.
                int index = int.Parse(gameObject.name);
                UICRSceneDirector.mInstance.FoodBtnPressed(index);
                break;
            case ButtonName.Nil:
                break;
            default:
                break;
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}
}
