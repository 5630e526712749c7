/*
 * Show activates the tip at alpha 0 and adds a TweenA toward 1. Hide adds a TweenA toward 0 and
 * deactivates the tip in its Then callback.
 */
using UnityEngine;

public class OpTip : MonoBehaviour
{
	public UIWidget tip;

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	public void Show()
	{
		tip.gameObject.SetActive(true);
		tip.alpha = 0;
		TweenA.Add(tip.gameObject, 0.3f, 1f);
	}

	public void Hide()
	{
		TweenA.Add(tip.gameObject, 0.3f, 0f)
			.Then(() => {
				tip.gameObject.SetActive(false);
		});
	}

}
