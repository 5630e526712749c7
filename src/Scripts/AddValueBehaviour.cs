/*
 * Keeps a running bonus total and shows it as "+$N" on a label, rewinding and replaying the
 * attached TweenScale on every change.
 */
using UnityEngine;

public class AddValueBehaviour : MonoBehaviour {
    public UILabel addValue;
    private TweenScale scaleTweener;
    private int value = 0;

    void Awake() {
        scaleTweener = GetComponent<TweenScale>();
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void ClearValue() {
        value = 0;
        SetValue(0);
    }

    public void AddValue(int add) {
        value += add;
        SetValue(value);
    }

    /// <summary>
    /// Only changes the display: the stored total is untouched, so a later AddValue still adds to
    /// the stored total.
    /// </summary>
    public void SetValue(int value) {
        addValue.text = "+$" + value;
        scaleTweener.ResetToBeginning();
        scaleTweener.PlayForward();
    }
}
