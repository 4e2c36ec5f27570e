using UnityEngine;

/// <summary>
/// Start and Update have empty bodies, so attaching it adds nothing.
/// </summary>
public class NewBehaviourScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
