// Stand-in for NGUI's UISprite: a sprite widget that names its image in an atlas (no atlas here: the name is kept).
using UnityEngine;

public class UISprite : UIBasicSprite
{
    [SerializeField]
    protected string mSpriteName = string.Empty;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? string.Empty; }
    }
}
