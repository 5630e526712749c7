/*
 * Gives a button press feedback. Awake optionally sets the UIButton pressed and hover colors to
 * white. OnPress, the NGUI press/release message, tweens scale to 0.95 and back to 1 over 0.05
 * seconds.
 */
using UnityEngine;

public class ButtonEffectFunction : MonoBehaviour
{
    public bool resetColor = true;

    void Awake()
    {
        if (resetColor)
        {
            UIButton uiButton = gameObject.GetComponent<UIButton>();
            if (uiButton != null)
            {
                uiButton.pressed = new Color(1, 1, 1);
                uiButton.hover = new Color(1, 1, 1);
            }
        }
    }

    void OnPress(bool press)
    {
        if (press)
        {
            TweenSXYZ.Add(gameObject, 0.05f, 0.95f);
        }
        else
        {
            TweenSXYZ.Add(gameObject, 0.05f, 1);
        }
    }
}
