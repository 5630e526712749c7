/*
 * Scrolls two background pieces left without end: when one passes world x = -1024, it is placed
 * 1024 units to the right of the other.
 */
using UnityEngine;

public class FromAnim : MonoBehaviour {
    public GameObject form1;
    public GameObject form2;

    public float speed = 200;

    // Use this for initialization
    void Start() {

    }

    void Update() {
        FormRun();
    }

    private void FormRun() {
        form1.transform.Translate(Vector3.left * speed * Time.deltaTime);
        form2.transform.Translate(Vector3.left * speed * Time.deltaTime);
        if (form1.transform.position.x < -1024) {
            // form1 is checked first, so form2 has already moved this frame when it is used as the
            // anchor.
            form1.transform.position = form2.transform.position + Vector3.right * 1024;
        }
        if (form2.transform.position.x < -1024) {
            form2.transform.position = form1.transform.position + Vector3.right * 1024;
        }
    }
}
