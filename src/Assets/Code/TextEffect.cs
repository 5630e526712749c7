using UnityEngine;
using System;

public class TextEffect : MonoBehaviour 
{
	public TweenA chgA;
	public UILabel label;

	void Start ()
	{
	
	}
	
	void Update ()
	{
		if(chgA.enabled == false)
		{
			if(chgA.value == 0)
			{
				ResetTextEffect();
			}
			else
			{
				transform.localPosition = transform.localPosition + Vector3.up * 10 * Time.deltaTime ;
				chgA.enabled = true;
			}
		}
	}

	public void ResetTextEffect()
	{
		chgA.value = 0;
		chgA.enabled = false;
		gameObject.SetActive(false);
		
		GamePlay.Instance.GetTextEffectPool().RecycleObject(gameObject);
	}


	public void PlayInPosition(Vector3 position, int value, bool gold)
	{
		//gold
		if(gold)
			label.color = new Color(250/255f, 135/255f, 0xff/255f);
		else
			label.color = new Color(0xff/255f, 0xff/255f, 0xff/255f);

		transform.localPosition = position;
		label.text = "$" + String.Format("{0:N0}", value);
		chgA.Play(true);
	}
}
