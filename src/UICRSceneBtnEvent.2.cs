using UnityEngine;

public class UICRSceneBtnEvent : MonoBehaviour {
    public enum ButtonName {
        Nil,
	 	OpenOnePotion,
		UsinPotion,
        ChangeView,
        Food
    }

    public ButtonName buttonName;

    void OnClick() {
        // A disabled component ignores clicks.
        if (!enabled) {
            return;
        }

        switch (buttonName) {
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
                // The food index comes from the GameObject name, so it must be a plain integer
                // such as "1" or "2". Any other name makes int.Parse throw.
                int index = int.Parse(gameObject.name);
                UICRSceneDirector.mInstance.FoodBtnPressed(index);
                break;
            case ButtonName.Nil:     
                break;
            default:
                break;
        }
    } 

    void Start () {
    }

    void Update () {
    }
}
