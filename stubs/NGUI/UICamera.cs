// Stand-in for NGUI's UICamera: delivers touches to UI objects. Here there is no ray cast: the host and the tests
// name the object they tap (Tap), and it gets what NGUI sends for a tap: OnPress(true), OnPress(false), OnClick.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    static GameObject sPressed;

    // True while go is the object being pressed.
    public static bool IsPressed(GameObject go)
    {
        return go != null && sPressed == go;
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
