/*
 * Keeps a UILabel's text to the lines that fit its height, replacing the last two characters with
 * "..." whenever the wrapped text comes out shorter than the full text.
 */
using UnityEngine;

public class UILabelEllipsis : MonoBehaviour {
    private string str = string.Empty;

    void Start() {
        execute();
        // The text is cached after execute runs, so Update compares against the shortened text and
        // does not shorten it again every frame.
        str = GetComponent<UILabel>().text;
    }

    void Update() {
        if (this.str != GetComponent<UILabel>().text) {
            execute();
            this.str = GetComponent<UILabel>().text;
        }
    }

    private void execute() {
        UILabel label = this.gameObject.GetComponent<UILabel>();
        string str = label.text;
        string tempStr = string.Empty;
        bool changed = label.Wrap(str, out tempStr, label.height);
        if (!changed) {
            tempStr = tempStr.Substring(0, Mathf.Max(0, tempStr.Length - 2));
            tempStr += "...";
        }
        label.text = tempStr;
    }

}
