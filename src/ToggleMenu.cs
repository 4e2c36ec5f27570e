using UnityEngine;

/// <summary>
/// Copies the inspector array into a static field so that static ChangeLevel can reach it.
/// ChangeLevel's body is empty, so switching state has no effect.
/// </summary>
public class ToggleMenu : MonoBehaviour
{
    public enum State
    {
        MainMenu,
        Choose,
        Credits,
    }

    public GameObject[] menus1;
    public static GameObject[] menus;

    public bool inMenu = true;

    // Use this for initialization
    void Start()
    {
        menus = menus1;
        ChangeLevel(State.MainMenu);
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public static void ChangeLevel(State state)
    {
    }
}
