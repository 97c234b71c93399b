/*
 * Loads the aeroDriveSplash scene two seconds after this object starts.
 */
using UnityEngine;

public class SplashHandler : MonoBehaviour 
{
    void Start()
    {
        Invoke("LoadLevel", 2.0f);
    }

    private void LoadLevel()
    {
        Application.LoadLevel("aeroDriveSplash");
    }
}
