/*
 * Plays clips on AudioSources added to the main camera and fades them out by id. Awake fills the
 * static cam that RegisterSound adds sources to, so it must run first. RegisterSound starts a clip
 * and files its source in the static dictionary, and fadeToEnd fades that source to silence over
 * two seconds, then destroys and drops it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioEffects : MonoBehaviour {
	
	public static GameObject cam;
	

	static Dictionary<int, AudioSource> sources = new Dictionary<int, AudioSource>();
	static int id = 0;
	void Awake () {
		cam = Camera.mainCamera.gameObject;
	}
	
    public static int RegisterSound(AudioClip clip)
    {
		AudioSource audioSource = cam.AddComponent<AudioSource>();
		audioSource.ignoreListenerVolume = false;

        audioSource.clip = clip;
        sources.Add(id, audioSource);
        audioSource.Play();

        // Returns the id before incrementing it, so the first clip gets 0.
        return id++;
    }

	
	public IEnumerator fadeToEnd(int i)
	{
		yield return StartCoroutine(fade(sources[i],0,2));
		Destroy(sources[i]);
		sources.Remove(i);
	}
	
	

	private IEnumerator fade(AudioSource audioSource, float toVolume, float originalTime)
	{
	    float time = 0;
	    bool fading = true;
	    float fromVolume = audioSource.volume;
	    
	    while(fading)
	    {
	    time += Time.deltaTime;
	    // Mathf.Lerp clamps t at 1, so the last frame lands on toVolume.
	    audioSource.volume = Mathf.Lerp(fromVolume,toVolume,time/originalTime);
	    if(time > originalTime)
	    {
	    fading = false;
	    }
	    yield return null;
	    }	
	}
	
}
