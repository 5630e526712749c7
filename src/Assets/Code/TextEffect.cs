/*
 * Zeroes and disables the popup's TweenA, hides the object and hands it back to GamePlay's text
 * pool, in that order.
 */
using UnityEngine;
using System;

public partial class TextEffect : MonoBehaviour 
{
	public TweenA chgA;
	public UILabel label;

	public void ResetTextEffect()
	{
		chgA.value = 0;
		chgA.enabled = false;
		gameObject.SetActive(false);
		
		GamePlay.Instance.GetTextEffectPool().RecycleObject(gameObject);
	}
}
