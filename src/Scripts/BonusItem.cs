/*
 * Shows one daily-bonus entry in one of three looks. SetState turns on exactly one of the already,
 * normal and cannot child objects and tints the day label to match.
 */
using UnityEngine;

public class BonusItem : MonoBehaviour {
    /// <summary>
    /// Colors are byte channel values divided by 255; normalColor, for example, is (255, 197, 89).
    /// </summary>
    public static readonly Color alreadyColor = new Color(181f / 255, 181f / 255, 181f / 255);
    public static readonly Color normalColor = new Color(1f, 197f / 255, 89f / 255);
    public static readonly Color cannotColor = new Color(136f / 255, 204f / 255, 201f / 255);

    public GameObject already;
    public GameObject normal;
    public GameObject cannot;

    public UILabel dayLabel;

    // Use this for initialization
    void Start() {

    }

    

    // Update is called once per frame
    void Update() {

    }

    public void SetState(BonusState state) {
        // There is no default case, so a value outside these three leaves the current objects and
        // color unchanged.
        switch (state) {
            case BonusState.Already:
                already.SetActive(true);
                normal.SetActive(false);
                cannot.SetActive(false);
                dayLabel.color = alreadyColor;
                break;
            case BonusState.Normal:
            
                already.SetActive(false);
                normal.SetActive(true);
                cannot.SetActive(false);
                dayLabel.color = normalColor;
                break;

            case BonusState.Cannot:
                already.SetActive(false);
                normal.SetActive(false);
                cannot.SetActive(true);
                dayLabel.color = cannotColor;
                break;

        }
    }
}
