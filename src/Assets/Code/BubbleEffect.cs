/*
 * Caches its own UISprite and TweenA components during Awake so they are ready when the bubble is
 * used.
 */
using UnityEngine;

public partial class BubbleEffect : MonoBehaviour
{
	static Vector3 UP = new Vector3(0,1,0);
	
	[HideInInspector]
	public UISprite bubbleSprite;
	[HideInInspector]
	public TweenA tweenA;
	
	void Awake()
	{
		bubbleSprite = GetComponent<UISprite>();
		tweenA = GetComponent<TweenA>();
	}
}
