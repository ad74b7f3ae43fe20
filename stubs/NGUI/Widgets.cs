// Stand-in for the NGUI interface library: the widgets the scripts touch, keeping their state
// (text, checked, enabled) and describing it for the host's show.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";

    public override string Describe() { return "\"" + text + "\""; }
}

public class UICheckbox : MonoBehaviour
{
    public bool isChecked;

    /// <summary>A tap toggles the box before the other scripts on the object hear of it.</summary>
    private void OnClick()
    {
        if (enabled) isChecked = !isChecked;
    }

    public override string Describe() { return isChecked ? "[x]" : "[ ]"; }
}

public class UIImageButton : MonoBehaviour
{
    /// <summary>A disabled button takes no taps (its collider is off).</summary>
    public bool isEnabled = true;

    public override string Describe() { return isEnabled ? "(button)" : "(button, disabled)"; }
}

public class UISlider : MonoBehaviour
{
    public float sliderValue;

    public override string Describe() { return "slider " + sliderValue.ToString("F2"); }
}

/// <summary>Sends functionName to the target when tapped.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    private void OnClick()
    {
        if (enabled) target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
