// Stand-in for the NGUI interface library: the widgets the scripts touch, keeping their state
// (text, sprite, texture, colour, alpha, checked, enabled) and describing it for the host's show.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
    public Color color = Color.white;

    public override string Describe()
    {
        string seen = See();
        if (alpha <= 0f || seen == null) return null;
        return color == Color.white ? seen : seen + " " + color;
    }

    protected virtual string See() { return null; }

    public void MarkAsChanged() { }
}

public class UILabel : UIWidget
{
    public string text = "";

    protected override string See() { return text.Length == 0 ? null : "\"" + text + "\""; }
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;

    protected override string See() { return "sprite " + spriteName; }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;

    protected override string See() { return "texture " + (mainTexture == null ? "none" : mainTexture.name); }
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
    public string normalSprite = "";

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

public class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

    public Method method;
    public float duration = 0.5f;
    protected float elapsed;

    /// <summary>Rewinds to the start and plays again.</summary>
    public void Reset()
    {
        elapsed = 0f;
        enabled = true;
    }

    private void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
        Sample(method == Method.EaseOut ? 1f - (1f - t) * (1f - t) : t);
        if (t >= 1f) enabled = false;
    }

    protected virtual void Sample(float factor) { }
}

/// <summary>Moves the object's local position to a target over a duration.</summary>
public class TweenPosition : UITweener
{
    private Vector3 from, to;

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
        tween.from = go.transform.localPosition;
        tween.to = pos;
        tween.duration = duration;
        tween.elapsed = 0f;
        tween.enabled = true;
        return tween;
    }

    protected override void Sample(float factor) { transform.localPosition = from + (to - from) * factor; }
}

/// <summary>Fades the widget on the same object in, from transparent to opaque.</summary>
public class TweenAlpha : UITweener
{
    protected override void Sample(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = factor;
    }
}

/// <summary>Draws its widgets only while enabled (the host's show leaves out a disabled panel's).</summary>
public class UIPanel : MonoBehaviour
{
}

public class UIButton : MonoBehaviour
{
}

/// <summary>The camera a scrolled list is seen through.</summary>
public class UIDraggableCamera : MonoBehaviour
{
}

/// <summary>Drags the list's camera when the object is dragged.</summary>
public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;
}
