using UnityEngine;

public class BubbleEffect : MonoBehaviour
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
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
		if(tweenA.enabled == false)
		{
			if(tweenA.value == 0)
			{
				GamePlay.Instance.GetBubbleEffectPool().RecycleObject(gameObject);
			}
			else
			{
				transform.localPosition = transform.localPosition + UP * tweenA.value * Time.deltaTime;
				tweenA.enabled = true;
			}
		}
	}
	
	public void PlayInPostion(Vector3 pos)
	{
		transform.localPosition = pos;
		tweenA.Play(true);
	}
}
