// Stand-in for NGUI's UIRoot: the UI's design size and which screen side it fits ("Constrained" scaling).
// The root's scale is left to the game (uiRoot sets it to 1 and sizes the camera to match).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualWidth = 1280;
    public int manualHeight = 720;
    public bool fitWidth = false;
    public bool fitHeight = true;

    // Height of the screen in UI units.
    public int activeHeight
    {
        get
        {
            float aspect = Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;
            if (aspect <= 0f)
            {
                aspect = 1f;
            }
            float heightIfWidthFits = manualWidth / aspect;
            if (fitWidth && fitHeight)
            {
                return Mathf.RoundToInt(Mathf.Max(heightIfWidthFits, manualHeight));
            }
            if (fitWidth)
            {
                return Mathf.RoundToInt(heightIfWidthFits);
            }
            return manualHeight;
        }
    }
}
