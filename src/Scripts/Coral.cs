/*
 * In Awake, places coralNum randomly chosen coral prefabs in a column under this object, 2000
 * units apart.
 */
using UnityEngine;

public class Coral : MonoBehaviour {
    public GameObject[] corals;
    public int coralNum = 20;

    void Awake() {
        for (int i = 0; i < coralNum; i++) {
            GameObject coral = (GameObject)Instantiate(corals[Random.Range(0, corals.Length)]);
            coral.SetActive(true);
            coral.transform.parent = transform;
            // Index i sits at y = -2000 * (i + 1), so the default 20 corals run from -2000 to
            // -40000.
            coral.transform.localPosition = new Vector3(0, -2000 * (i + 1), 7);
        }
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
