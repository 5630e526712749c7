// Stand-in for NGUI's NGUITools: the helper functions the scripts call.
using UnityEngine;

public static class NGUITools
{
    static float sSoundVolume = 1f;

    public static float soundVolume
    {
        get { return sSoundVolume; }
        set { sSoundVolume = value; }
    }

    // The first T on go or on one of its parents, or null.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }

    // Destroys every child of t. They are detached at once, so t has no children from now on.
    public static void DestroyChildren(Transform t)
    {
        if (t == null)
        {
            return;
        }
        for (int i = t.childCount - 1; i >= 0; --i)
        {
            Transform child = t.GetChild(i);
            child.parent = null;
            Object.Destroy(child.gameObject);
        }
    }

    public static void SetActive(GameObject go, bool state, bool compatibilityMode = true)
    {
        if (go != null)
        {
            go.SetActive(state);
        }
    }
}
