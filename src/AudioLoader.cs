/*
 * Sets up the scene's audio listener and plays interface sounds. Awake strips duplicate
 * AudioLoader components and removes an existing AudioListener. It puts a new one on a child
 * object and, when no TutorialScript exists, spawns the ThemeMusic prefab under it. The static
 * play methods share one holder object, created on first use: playSound adds a throwaway source
 * per click, and playOneSound reuses one source for hover sounds keyed by screen rect.
 */
using UnityEngine;

public class AudioLoader : MonoBehaviour {
	
	public static GameObject listener;
    private static Transform listenerTransform;
    private static AudioListener mic;
    private static GameObject AudioHolder;
    private GameObject go;
    private float volume;

    private static AudioSource playOnce;
    private static Vector3 target;
	void Awake () {
	  	
		AudioLoader[] loaders = gameObject.GetComponents<AudioLoader>();
		if(loaders.Length > 1)
		{
			// Starts at 1 so the first AudioLoader on the object stays.
			for(int i = 1; i < loaders.Length; i++)
			{
				Debug.LogWarning("More than one audioloader! Deleting it. Robin: Please debug this :)",gameObject);
				DestroyImmediate(loaders[i]);
			}
		}

        

        
        listener = new GameObject();
        listener.transform.position = new Vector3(0,0,0);
        listener.name = "Microphone";
        // Removes one listener already in the scene before this one is added.
        Destroy(FindObjectOfType(typeof(AudioListener)));
        mic = listener.AddComponent<AudioListener>();
        
        listenerTransform = listener.transform;
        // Parenting makes the new listener follow this object at its origin.
        listenerTransform.parent = transform;
        listenerTransform.localPosition = Vector3.zero;

        if (FindObjectOfType(typeof(TutorialScript)) == null)
        {
            go = Resources.Load("ThemeMusic") as GameObject;
            go = (GameObject)Instantiate(go);
            go.transform.parent = listener.transform;
            go.transform.localPosition = Vector3.zero;
        }
	}

    public static void playAllSubSounds()
    {
        if (AudioHolder != null)
        {
            AudioSource[] sources = AudioHolder.GetComponents<AudioSource>();
            foreach (AudioSource source in sources)
            {
                source.Play();
            }
        }
    }

    void OnPauseGame()
    {
        
    }

    void OnResumeGame()
    {
    }

    void Start()
    {
        
    }
    /// <summary>
    /// Volume for both click and hover sounds.
    /// </summary>
    public static float buttonVolume = 0.1f;
    void Update()
    {
    }

    //call this, with an audio clip, AudioCllip.EventSomething here
    //for now, it will just play the godamn sound, no overlapping control
    public static void playSound(AudioClip clip)
    {

        //for button clicky boo booz
        if (clip == null) return;

        if (!GameSettings.effectsMuted)
        {

            if (AudioHolder == null)
            {
                AudioHolder = new GameObject();
            }

            AudioSource audio = AudioHolder.AddComponent<AudioSource>();

            // AudioListener.volume does not scale these sounds.
            audio.ignoreListenerVolume = true;
            
            audio.clip = clip;
            audio.volume = buttonVolume;
            // A pan level of 0 plays the sound as 2D, ignoring the listener's position.
            audio.panLevel = 0;
            audio.Play();

            // The delayed Destroy removes each source once its clip ends, so the holder does not
            // keep spent sources.
            Destroy(audio, clip.length);
        }

    }

    //This func will play one sound at a time
    public static void playOneSound(AudioClip hover, Rect area)
    {

        if (AudioHolder == null)
        {
            AudioHolder = new GameObject();
        }

        if (!GameSettings.effectsMuted)
        {
            if (playOnce == null)
            {
                playOnce = AudioHolder.AddComponent<AudioSource>();
            }

            // A hover sound plays only when the area differs from the last one played. Calling
            // this every frame with the same rect plays it once, and moving to another rect plays
            // it again.
            if (lastRect != area)
            {
                // An empty Rect is the value resetRect stores, so it never triggers a sound.
                if (area != new Rect())
                {
                    lastRect = area;

                    playOnce.ignoreListenerVolume = true;

                    playOnce.clip = hover;
                    playOnce.volume = buttonVolume;
                    playOnce.panLevel = 0;

                    playOnce.Play();

                }
            }
        }
    }

    public static void resetRect()
    {
        // Lets the next hover over the same rect play its sound again.
        lastRect = new Rect();
    }

    private static Rect lastRect = new Rect();
    public static void RegisterPoint(Vector3 point)
    {
        target = point;
    }
}
