// Stand-in for NGUI's UICamera: delivers touches to UI objects. Here there is no ray cast: the host and the tests
// name the button they tap (Find), and it gets what NGUI sends for a tap (Tap): OnPress(true), OnPress(false), OnClick.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    static GameObject sPressed;

    // True while go is the object being pressed.
    public static bool IsPressed(GameObject go)
    {
        return go != null && sPressed == go;
    }

    // Stand-in only: what a tap on the button of that name reaches: its active, enabled UIButton or UIEventListener
    // on the topmost panel (the highest depth, the later of equal ones), which covers the panels below it.
    public static GameObject Find(string name)
    {
        UIPanel top = null;
        foreach (UIPanel panel in FindObjectsOfType<UIPanel>())
        {
            if (top == null || panel.depth >= top.depth)
            {
                top = panel;
            }
        }
        foreach (MonoBehaviour b in FindObjectsOfType<MonoBehaviour>())
        {
            if ((b is UIButton || b is UIEventListener) && b.enabled && b.name == name
                && b.gameObject.GetComponentInParent<UIPanel>() == top)
            {
                return b.gameObject;
            }
        }
        return null;
    }

    // Stand-in only: taps go (which must be active in the hierarchy).
    public static void Tap(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return;
        }
        sPressed = go;
        try
        {
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        }
        finally
        {
            sPressed = null;
        }
    }
}
