/*
 * Loads the scene named "Test1" as soon as this component starts, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Reload : MonoBehaviour
{
    private void Start()
    {
        SceneManager.LoadScene("Test1");
    }
}
