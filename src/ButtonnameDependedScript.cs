/*
 * Tints the object's material cyan while the mouse is over its collider and white when the mouse
 * leaves. On a click it acts on the object's own name: "Exit" quits, and the three language names
 * only log a line.
 */
using UnityEngine;
// ReSharper disable InconsistentNaming

public class ButtonnameDependedScript : MonoBehaviour
{

    private void Start()
    {

    }

    private void OnMouseEnter()
    {
        Debug.Log("mouse over " + gameObject.name);
        renderer.material.color = Color.cyan;
    }
    private void OnMouseExit()
    {
        renderer.material.color = Color.white;
    }

    private void OnMouseUp()
    {
        Debug.Log("klik #" + gameObject.name);
        // A name that matches no case does nothing beyond the click log above.
        switch (name)
        {
            case "Exit":
                Application.Quit();
                break;
            case "English":
                Debug.Log("Language: English");
                break;
            case "Dansk":
                Debug.Log("Sprog: Dansk");
                break;
            case "Serpokroatisk":
                Debug.Log("Sprog: Serpokroatisk");
                break;
        }
    }
}
