/*
 * Plays one clip on a pooled AudioSource object. Update polls until the source stops, then
 * deactivates the object and returns it to SoundMgr's pool.
 */
using UnityEngine;

public class SoundEffect : MonoBehaviour
{
	AudioSource source;
	bool isPlaying = false;

	void Awake()
	{
		source = gameObject.GetComponent<AudioSource>();
	}

	void Start ()
	{
	
	}
	
	void Update ()
	{
		if(isPlaying == true && source.isPlaying == false)
		{
			isPlaying = false;
			ResetSoundEffect();
		}
	}

	public void Play(AudioClip ac)
	{
		// Activation comes first, because Update, which does the recycling, runs only while the
		// object is active.
		gameObject.SetActive(true);
		source.clip = ac;
		source.Play();
		isPlaying = true;
	}

	public void ResetSoundEffect()
	{
		gameObject.SetActive(false);
		SoundMgr.Instance.GetSoundEffectPool().RecycleObject(gameObject);
	}
}
