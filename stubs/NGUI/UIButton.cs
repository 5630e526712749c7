// Stand-in for NGUI's UIButton: runs its onClick list when clicked, tints its widget while pressed.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);

    Color mColorBeforePress;
    bool mTinted;

    // A disabled button ignores clicks.
    public bool isEnabled
    {
        // Only the component's enabled flag counts here. In NGUI, a UIButton also needs an enabled
        // collider.
        get { return enabled; }
    }

    void OnPress(bool isPressed)
    {
        if (!isEnabled)
        {
            return;
        }
        UIWidget widget = GetComponent<UIWidget>();
        if (widget == null)
        {
            return;
        }
        if (isPressed)
        {
            mColorBeforePress = widget.color;
            mTinted = true;
            widget.color = pressed;
        }
        else if (mTinted)
        {
            mTinted = false;
            widget.color = mColorBeforePress;
        }
    }

    void OnClick()
    {
        if (isEnabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}
