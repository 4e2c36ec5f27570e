using UnityEngine;

public class MenuAndTutSound : MonoBehaviour {
    AudioSource source;
	// Use this for initialization
	void Start () {
        // Needs an AudioSource on the same GameObject.
        source = audio;
        source.volume = 0.5f;
        source.ignoreListenerVolume = true;
        source.loop = true;
	}
	
	// Update is called once per frame
	void Update () {
        // Volume is rewritten every frame, so mute changes apply at once and any other volume
        // change is overridden.
        if (GameSettings.musikMuted)
        {
            source.volume = 0;
        }
        else
        {
            source.volume = 0.5f;
        }
	}
}
