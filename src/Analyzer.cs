/*
 * Logs a warning that names its game object and the loaded level at Start, then removes this
 * component.
 */
using UnityEngine;

public class Analyzer : MonoBehaviour
{
    void Awake()
    {
        
        
    }
    void Start()
    {
        Debug.LogWarning("Analyzer is not used anymore. Remove it from scene please. Im attached to: " + gameObject.name + "in scene: " + Application.loadedLevelName,gameObject); 
        Destroy(this);
    }
    
    internal void OnGUI()
    {
       
        
    }
}
