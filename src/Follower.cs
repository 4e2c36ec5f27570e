/*
 * Copies the target's position onto this object at Start and, unless initOnly is set, every
 * Update, also in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Follower : MonoBehaviour
{
    private Transform thisTransform;
	public Transform target;
    public bool initOnly;
	void Awake () {
        thisTransform = transform;
        
	}
    void Start()
    {
        thisTransform.position = target.transform.position;
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (initOnly)
        {
            return;
        }
        
            thisTransform.position = target.transform.position;
        
	}
}
