/*
 * Toggles between two GameObjects so exactly one of the on and off button visuals is active after
 * each SetState call.
 */
using UnityEngine;

public class SwitchBtn : MonoBehaviour
{
    public GameObject onBtn;
    public GameObject offBtn;
	
    void Start()
    {
	
    }
	
    void Update()
    {
	
    }

    public void SetState(bool on)
    {
        if (on)
        {
            onBtn.SetActive(true);
            offBtn.SetActive(false);
        }
        else
        {
            onBtn.SetActive(false);
            offBtn.SetActive(true);
        }
    }
}
