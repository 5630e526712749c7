/*
 * Shows one indicator point as focused or unfocused by keeping exactly one of its two sprites
 * active.
 */
using UnityEngine;

public class PageGuidePoint : MonoBehaviour
{
    [SerializeField]
    UISprite focusPageSprite;

    [SerializeField]
    UISprite unFocusPageSprite;

	//Point的大小
    public Vector2 Size { get { return focusPageSprite.localSize; } }

    /// <summary>
    /// anim defaults to true, and both paths set the same sprite states.
    /// </summary>
    public void SetFocus(bool isFocus, bool anim = true)
    {
		if (!anim)
		{
			if (isFocus)
			{
				focusPageSprite.gameObject.SetActive(true);
				unFocusPageSprite.gameObject.SetActive(false);
			}
			else
			{
				focusPageSprite.gameObject.SetActive(false);
				unFocusPageSprite.gameObject.SetActive(true);
			}
			return;
		}

        if (isFocus)
        {
            focusPageSprite.gameObject.SetActive(true);
            unFocusPageSprite.gameObject.SetActive(false);
        }
        else
        {
            focusPageSprite.gameObject.SetActive(false);
            unFocusPageSprite.gameObject.SetActive(true);
        }
    }
}
