/*
 * Acts as the scene hub, reached through the static Instance. Awake builds the bubble, text and
 * price-popup pools, fills a name-to-sprite map and initialises the fish manager, so other
 * components must not use these before it runs. Each frame, Update drives the player's fishing
 * logic and a 150-second timer that offers either a gift window or a full-screen ad.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamePlay : MonoBehaviour
{
	public static GamePlay Instance;
	
	public FishMgr fishMgr;

	public Player player;

	public BubbleEffect bubbleTemp;
	public TextEffect textEffectTemp;
	public FishPriceShowEffect fishPriceShowTemp;

	public Sprite[] fishes;

	Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

	BubbleEffectPool bubblePool;
	TextEffectPool textEffectPool;
	FishPriceShowPool fishPriceShowPool;

	public float playTime = 0;
	public int playCount = 0;

	public BubbleEffectPool GetBubbleEffectPool()
	{
		return bubblePool;
	}

	public TextEffectPool GetTextEffectPool()
	{
		return textEffectPool;
	}

	public FishPriceShowPool GetFishPriceShowPool()
	{
		return fishPriceShowPool;
	}
	
	/// <summary>
	/// A null name returns null, and an unknown name makes the dictionary indexer throw
	/// KeyNotFoundException.
	/// </summary>
	public Sprite GetSpriteByName(string name)
	{
		if(name == null)
			return null;
		return sprites[name];
	}

	void Awake()
	{
		Instance = this;
		bubblePool = new BubbleEffectPool(bubbleTemp, 25);
		// All 25 pre-made bubbles are taken at once and spread down the scene about 2500 units
		// apart. For example, i = 2 gives y = -5000 minus 400..799, which is between -5799 and
		// -5400.
		for(int i = 0; i < 25; ++i)
		{
			BubbleEffect bub = bubblePool.GetOne();
			bub.PlayInPostion(new Vector3(Random.Range(-320,320), i * -2500 - Random.Range(400, 800), -5));
		}
		textEffectPool = new TextEffectPool(textEffectTemp, 10);
		fishPriceShowPool = new FishPriceShowPool(fishPriceShowTemp, 20);

		// Null slots are skipped, and two sprites with the same name make Add throw
		// ArgumentException.
		for(int i = 0; i < fishes.Length; ++i)
		{
			if(fishes[i] != null)
			sprites.Add(fishes[i].name, fishes[i]);
		}

		fishMgr.Init();
	}

	public void ResetAllFish()
	{
		fishMgr.ResetFish();
	}

	public Player GetPlayer()
	{
		return player;
	}

	void Start ()
	{
	}
	
	void Update ()
	{
		player.Run();
		playTime += Time.deltaTime;
		// playTime restarts only after a trigger, so the gift or ad comes once per 150 seconds of
		// play.
		if(playTime >= 150)
		{
			playTime=0;
			if(AdsMgr.showGift)
			{
				GiftBagWindow.Show(() => 
				{
					// The reward level is the integer mean of the three upgrade levels. For
					// example, levels 5, 4 and 3 give 12 / 3 = 4.
					int count = UserData.GetLengthLevel() + UserData.GetStrengthLevel() + UserData.GetOfflineEarniningsLevel();
					count /= 3;
					int money = MainMenuWindow.Instance.GetPrice(count);
					UserData.AddMoney(money);
					MainMenuWindow.Instance.UpdateMoney(false);
				});
			}
			else if(UserData.HasAds()) //no ads remove
			{
				AdsMgr.Instance.ShowFullScreenAds(null);
			}
		}

		// Pressing C writes zero values for money ratio, counters, hook and line, and writes true
		// to the lock state of hook and line slots 0 to 3.
		if(Input.GetKeyDown(KeyCode.C))
		{
			UserData.SetMoneyRatio(1f);
			UserData.SetPlayCount(0);
			UserData.SetLastLoginTime(0);
			UserData.SetBounsCount(0);
			UserData.SetHookType(0);
			UserData.SetLineType(0);
			for(int index = 0; index < 4; ++index)
			{
				UserData.SetHookLockState(index, true);
				UserData.SetLineLockState(index, true);
			}
		}

	}
}
