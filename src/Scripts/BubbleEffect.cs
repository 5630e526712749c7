/*
 * Pooled particle effect. PlayInPostion activates and places it, and ResetBreakEffect hands it
 * back to the GamePlay bubble-effect pool and hides it.
 */
using UnityEngine;
using System.Collections;

public partial class BubbleEffect : MonoBehaviour {
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    //重置特效
    public void ResetBreakEffect() {
        GamePlay.Instance.GetBubbleEffectPool().RecycleObject(this.gameObject);
        this.gameObject.SetActive(false);
    }

    //在指定位置播放
    public void PlayInPostion(Vector3 pos) {
        this.gameObject.SetActive(true);
        this.gameObject.transform.position = pos;
        this.gameObject.transform.localEulerAngles = new Vector3(-90, 0, 0);
        gameObject.GetComponent<ParticleSystem>().Play();
    }

    //5秒后销毁
    public IEnumerator DestroyWait5Second() {
        // Nothing in this class starts this coroutine; the caller must run it with StartCoroutine
        // for the effect to return to the pool.
        yield return new WaitForSeconds(5f);
        ResetBreakEffect();
    }
}
