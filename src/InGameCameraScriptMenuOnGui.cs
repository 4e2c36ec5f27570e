/*
 * Toggles a pause flag when Escape is pressed or the on-screen HOLD button is clicked, and
 * broadcasts OnPauseGame or OnResumeGame to the scene's active objects. While paused, OnGUI also
 * offers buttons to restart, return to the MainMenu scene and quit.
 */
using UnityEngine;

public class InGameCameraScriptMenuOnGui : MonoBehaviour
{
    private bool hold;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            holdchange();
        }
    }

    private void holdchange()
    {
        if (hold)
        {
            hold = false;
        }
        else
        {
            hold = true;
        }
        // DontRequireReceiver lets objects that have no handler for the message be skipped without
        // an error.
        foreach (GameObject go in (GameObject[])FindObjectsOfType(typeof(GameObject)))
            go.SendMessage(hold ? "OnPauseGame" : "OnResumeGame", SendMessageOptions.DontRequireReceiver);
    }



    private void OnGUI()
    {
        if (GUI.Button(new Rect(10, 70, 50, 30), "HOLD!"))
        {
            holdchange();
            Debug.Log("Clicked  HOLD!, its now " + hold);
        }
        if (hold)
        {

            if (GUI.Button(new Rect(80, 100, 100, 30), "restart lvl"))
            {
                Debug.Log("restart lvl");
                // Reloads the current scene by its build index.
                Application.LoadLevel(Application.loadedLevel);
            }
            
            if (GUI.Button(new Rect(80, 140, 100, 30), "menu Screen"))
            {
                Debug.Log("menu Screen");
                Application.LoadLevel("MainMenu");
            }
            
            if (GUI.Button(new Rect(80, 180, 100, 30), "Quit"))
            {
                Application.Quit();
                Debug.Log("Quit");
            }
        }
    }
}
