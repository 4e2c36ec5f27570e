using UnityEngine;

/// <summary>
/// Registers a point at the object's x and z, with y set to 0, with AudioLoader when the mouse
/// enters its collider.
/// </summary>
public class MouseOverTile : MonoBehaviour {

	/// <summary>
	/// Testing!
	///    
	/// 
	/// 
	///   Example of how to use the audiobackground part. Attach this script to a plane with collider, and the sound should 
	///   start playing when you mouse over it. 
	/// 
	/// 
	/// </summary>

    private Vector3 audioPos;
	// Use this for initialization
	void Start () {
        audioPos = new Vector3(transform.position.x, 0, transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {

       

	}


    void OnMouseEnter()
    {
        // Registration is skipped while AudioLoader has no listener, so hovers that happen before
        // then are lost.
        if(AudioLoader.listener != null)
        AudioLoader.RegisterPoint(audioPos);
    }

}
