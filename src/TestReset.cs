/*
 * Debug keys: Escape or F1 to F4 load build scenes 0 to 3, and the digits 1 to 5 set the time
 * scale to 0.5, 1, 2, 4 or 8.
 */
using UnityEngine;

public class TestReset : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
            // The time scale is global and outlives a scene load, so Escape also restores normal
            // speed. F1 loads the same scene but keeps the current scale.
            Time.timeScale = 1f;
        }

        if (Input.GetKeyDown(KeyCode.F1))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        }
        
        if (Input.GetKeyDown(KeyCode.F2))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        }
        
        if (Input.GetKeyDown(KeyCode.F3))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(2);
        }
        
        if (Input.GetKeyDown(KeyCode.F4))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(3);
        }
        
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            Time.timeScale = 0.5f;
        }
        
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            Time.timeScale = 1f;
        }
        
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            Time.timeScale = 2f;
        }
        
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            Time.timeScale = 4f;
        }
        
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            Time.timeScale = 8f;
        }
    }
}
