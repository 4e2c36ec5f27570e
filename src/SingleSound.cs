/*
 * Lowers the shared TileSound.soundsPlaying counter when this object is destroyed.
 */
using UnityEngine;

public class SingleSound : MonoBehaviour 
{
     void OnDestroy()
    {
        TileSound.soundsPlaying--;
    }
    

}
