using UnityEngine;

/// <summary>
/// 3D menu button that sends its configured state to ToggleMenu when it is clicked.
/// </summary>
public class MenuButtonScript : MonoBehaviour 
{
    public ToggleMenu.State state;
    // Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        
	}

    void OnMouseEnter()
    {
        Debug.Log("mouse over " + gameObject.name + " to acces :" + state);
    }
    void OnMouseUp()
    {
        ToggleMenu.ChangeLevel(state);
    }
}
