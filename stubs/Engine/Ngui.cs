// Stand-in for NGUI and LeanTween: plain widgets that hold what the scripts set (a label's text
// and colour, a button's state); the host prints them. Nothing here starts a LeanTween tween.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color;
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class UISprite : MonoBehaviour
{
}

public class UIRoot : MonoBehaviour
{
}

public static class NGUIMath
{
    /// <summary>
    /// The widget's box: centred at its transform's position, as large as its scale.
    /// </summary>
    public static Bounds CalculateAbsoluteWidgetBounds(Transform widget)
    {
        return new Bounds(widget.position, widget.localScale);
    }
}

public class UITweener : MonoBehaviour
{
    public float delay;
    public float duration;

    public void ResetToBeginning()
    {
    }

    public void PlayForward()
    {
    }
}

public class TweenColor : UITweener
{
    public Color from;
    public Color to;
}

public class TweenScale : UITweener
{
    public Vector3 from;
    public Vector3 to;
}

public static class LeanTween
{
    /// <summary>
    /// True only while a tween of its own runs; this stand-in starts none.
    /// </summary>
    public static bool isTweening()
    {
        return false;
    }
}
