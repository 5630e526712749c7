/*
 * Switches to the "main" scene from Update on the first frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Begin : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        SceneManager.LoadScene("main");
    }
}
