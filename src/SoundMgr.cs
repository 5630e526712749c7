/*
 * Serves as the audio hub, reached through the static Instance. It owns the background music
 * source and a pool of one-shot SoundEffect objects that starts with four and clones more when all
 * are busy. Each effect play is skipped when UserData.HasSound is false, and PlayBgm is skipped
 * when HasBgm is false. StopBgm stops the music without checking either setting.
 */
using UnityEngine;

public class SoundMgr : MonoBehaviour
{
	public static SoundMgr Instance;

	public AudioSource bgm;
	public SoundEffect seTemp;
	public SoundEffectPool sePool;

	public AudioClip buttonClip;
	public AudioClip fishOutClip;
	public AudioClip rewardClip;

	void Awake()
	{
		Instance = this;
		sePool = new SoundEffectPool(seTemp, 4);
		NGUITools.soundVolume = UserData.GetNGUISoundVolume();
	}

	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	public SoundEffectPool GetSoundEffectPool()
	{
		return sePool;
	}

	public void PlayButtonSound()
	{
		if(UserData.HasSound() == false)
			return;
		GetSoundEffectPool().GetOne().Play(buttonClip);
	}

	public void PlayFishOutSound()
	{
		if(UserData.HasSound() == false)
			return;
		GetSoundEffectPool().GetOne().Play(fishOutClip);
	}

	public void PlayRewardSound()
	{
		if(UserData.HasSound() == false)
			return;
		GetSoundEffectPool().GetOne().Play(rewardClip);
	}

	public void PlayBgm()
	{
		if(UserData.HasBgm() == false)
			return;
		bgm.Play();
	}

	public void StopBgm()
	{
		bgm.Stop();
	}
}
