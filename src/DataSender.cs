/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class DataSender : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
       
    }

    
}
