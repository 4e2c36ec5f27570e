using UnityEngine;

/// <summary>
/// Copies the inspector array into a static field so that static ChangeLevel can reach it.
/// ChangeLevel shows the menu of the given state and hides the others.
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
        for (int i = 0; i < menus.Length; i++)
            menus[i].SetActive(i == (int)state);
    }
}
