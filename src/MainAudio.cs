/*
 * Layers adaptive music on tile counts. Start attaches every AudioSource to the scene listener's
 * object, starts all loops at zero volume and keeps the tile-count dictionary. Each Update,
 * updateMainAudio turns the counts into percentageDiff and starts crossFade coroutines that swap
 * main theme, theme layers and drum loop as the lead changes. AmbienceOrMainTheme holds that back
 * for thirty seconds behind the game ambience. Pause, mute and end-of-game calls act on the same
 * sources through the static mainAudio instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainAudio : MonoBehaviour
{
    public static float pauseAmbienceVolume = 0;
    public Texture tex;
  
    public AudioClip winAmbienceClip;
    public AudioClip loseAmbienceClip;
    private AudioSource endScreenAmbienceSource;

    public AudioClip gameAmbienceClip;
    private AudioSource gameAmbienceSource;

    private AudioSource pauseAmbiance;
    public AudioClip pauseAmbienceClip;

    /// <summary>
    /// Target volume for every fade-in and for the pause ambience; drawAudioSource also scales its
    /// bars by it.
    /// </summary>
    public float MASTER_VOLUME = 0.05f;

    private AudioSource plantDrumBigLoop;
    private AudioSource machineDrumBigLoop;
    private AudioSource mainMachine;
    private AudioSource mainPlant;

    public AudioClip plantDrumBigLoopClip;
    public AudioClip machineDrumBigLoopClip;
    public AudioClip mainMachineClip;
    public AudioClip mainPlantClip;

    public AudioClip[] machineThemeList;
    public AudioClip[] plantThemeList;

    /// <summary>
    /// Both Themes arrays are rebuilt in Start from the clip lists, so values set in the Inspector
    /// are replaced.
    /// </summary>
    public Themes[] plantThemes;
    public Themes[] machineThemes;

    /// <summary>
    /// Entry i sets machine layer i to fade in above +threshholds[i] and plant layer i below
    /// -threshholds[i]. It needs at least as many entries as the longer clip list, or Start throws
    /// IndexOutOfRangeException.
    /// </summary>
    public float[] threshholds;

    /// <summary>
    /// True while the plant drum is the one faded in; updateMainAudio flips it when percentageDiff
    /// crosses zero.
    /// </summary>
    private bool nature = true;
    /// <summary>
    /// False until the opening ends, so the first update in Start starts no fades.
    /// </summary>
    private bool playTheme = false;
    /// <summary>
    /// Side whose main theme is faded in; it changes only past the band checked in updateMainAudio.
    /// </summary>
    private TileType current;
    /// <summary>
    /// Machine share minus plant share of all tiles, from -1 to 1.
    /// </summary>
    private float percentageDiff;

    private int drumsPlaying;
    private Dictionary<TileType, int> dictionary;

    private float timeStamp;

    void Start()
    {
        // Static handle for winGame, loseGame, mute and unMute, which do nothing before it is set.
        mainAudio = this;
        current = TileType.Plant;

        transform.localPosition = Vector3.zero;

        // All sources go on the listener's object, where mute later collects them. Start throws if
        // the scene has no AudioListener.
        GameObject go = ((AudioListener)FindObjectOfType(typeof(AudioListener))).gameObject;

        endScreenAmbienceSource = go.AddComponent<AudioSource>();
        endScreenAmbienceSource.loop = true;
        endScreenAmbienceSource.volume = 0;
        endScreenAmbienceSource.ignoreListenerVolume = true;
        endScreenAmbienceSource.playOnAwake = false;

        pauseAmbiance = go.AddComponent<AudioSource>();
        pauseAmbiance.clip = pauseAmbienceClip;
        pauseAmbiance.volume = 0;
        pauseAmbiance.loop = true;
        pauseAmbiance.ignoreListenerVolume = true;
        // Plays on while OnPauseGame pauses the listener.
        pauseAmbiance.ignoreListenerPause = true;

        pauseAmbiance.Play();

        gameAmbienceSource = go.AddComponent<AudioSource>();
        gameAmbienceSource.clip = gameAmbienceClip;
        gameAmbienceSource.loop = true;
        gameAmbienceSource.ignoreListenerVolume = true;
        gameAmbienceSource.playOnAwake = false;
        gameAmbienceSource.Play();

        machineDrumBigLoop = go.AddComponent<AudioSource>();
        plantDrumBigLoop = go.AddComponent<AudioSource>();

        machineDrumBigLoop.ignoreListenerVolume = true;
        plantDrumBigLoop.ignoreListenerVolume = true;

        machineDrumBigLoop.clip = machineDrumBigLoopClip;
        machineDrumBigLoop.loop = true;
        machineDrumBigLoop.volume = 0;
        machineDrumBigLoop.Play();

        plantDrumBigLoop.clip = plantDrumBigLoopClip;
        plantDrumBigLoop.volume = 0;
        plantDrumBigLoop.loop = true;
        plantDrumBigLoop.Play();

        plantThemes = new Themes[plantThemeList.Length];
        for (int i = 0; i < plantThemeList.Length; i++)
        {
            plantThemes[i] = new Themes();
            plantThemes[i].source = go.AddComponent<AudioSource>();
            plantThemes[i].source.clip = plantThemeList[i];
            plantThemes[i].source.loop = true;
            plantThemes[i].source.Play();
            plantThemes[i].source.ignoreListenerVolume = true;
            plantThemes[i].source.volume = 0;
            plantThemes[i].played = false;
            // Plant values are negated because a plant lead gives a negative percentageDiff. A
            // threshold of 0.2 becomes -0.2, so that layer fades in once plants lead by more than
            // 20 points.
            plantThemes[i].value = -threshholds[i];
        }

        machineThemes = new Themes[machineThemeList.Length];
        for (int i = 0; i < machineThemeList.Length; i++)
        {
            machineThemes[i] = new Themes();
            machineThemes[i].source = go.AddComponent<AudioSource>();
            machineThemes[i].source.clip = machineThemeList[i];
            machineThemes[i].source.loop = true;
            machineThemes[i].source.ignoreListenerVolume = true;
            machineThemes[i].source.Play();
            machineThemes[i].source.volume = 0;
            machineThemes[i].played = false;
            machineThemes[i].value = threshholds[i];
        }

        mainMachine = go.AddComponent<AudioSource>();
        mainMachine.ignoreListenerVolume = true;
        mainMachine.clip = mainMachineClip;
        mainMachine.volume = 0;
        mainMachine.loop = true;

        mainPlant = go.AddComponent<AudioSource>();
        mainPlant.clip = mainPlantClip;
        mainPlant.volume = 0;
        mainPlant.ignoreListenerVolume = true;
        mainPlant.loop = true;
        mainPlant.Play();

        mainMachine.Play();

        // Holds the dictionary object itself, so count changes made to it show in every later
        // updateMainAudio.
        dictionary = TileController.getInstance(false).tileCount;

        updateMainAudio();
        StartCoroutine(AmbienceOrMainTheme());

        // Runs after every source exists, so mute finds all of them.
        if (GameSettings.musikMuted)
        {
            mute();
        }
        
    }

    void Update()
    {
        updateMainAudio();
    }

    void OnGUI()
    {
    }

    private void drawAudioSource(AudioSource audio)
    {
        // Draws one row: clip name and a bar of width volume / MASTER_VOLUME * 100; with volume
        // 0.025 and master 0.05 that is 50 pixels.
        GUILayout.BeginHorizontal(new GUILayoutOption[] { GUILayout.Height(10) });
        GUILayout.Label(audio.clip.name, new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Box(tex, new GUILayoutOption[] { GUILayout.Width(audio.volume / MASTER_VOLUME * 100), GUILayout.Height(20) });
        GUILayout.EndHorizontal();
    
    }
    

    void OnPauseGame()
    {
        // Pauses every source without ignoreListenerPause; pauseAmbiance keeps playing.
        AudioListener.pause = true;
        AudioLoader.playAllSubSounds();
        pauseAudio(true);
        startPauseAmbiance();
    }

    void OnResumeGame()
    {
        AudioListener.pause = false;
        pauseAudio(false);
        stopPauseAmbiance();
    }

    public void updateMainAudio() {

        // Each lookup throws KeyNotFoundException if that tile type is missing from the
        // dictionary.
        float numberOfMachineTiles = dictionary[TileType.Machine];
        float numberOfPlantTiles = dictionary[TileType.Plant];
        float numberOfNeutralTiles = dictionary[TileType.Neutral];

        // With 30 machine, 50 plant and 20 neutral tiles this gives 0.3 - 0.5 = -0.2. With no
        // tiles it is 0/0, which is NaN. Every comparison below is then false, so nothing changes.
        percentageDiff = numberOfMachineTiles / (numberOfPlantTiles + numberOfMachineTiles + numberOfNeutralTiles) - numberOfPlantTiles / (numberOfPlantTiles + numberOfMachineTiles + numberOfNeutralTiles);

        if (playTheme)
        {

            //based upon percentages, play drum1, drum2 or nothing, and create a smooothen transition, through crossfading

            if (current == TileType.Machine)
            {
                // Leaving machine needs plants ahead by more than 2 points, while entering it
                // needs machines ahead by more than 5. The gap stops small swings near zero from
                // retriggering 30-second crossfades.
                if (percentageDiff < -0.02f)
                {
                    current = TileType.Plant;
                    StartCoroutine(crossFade(30, mainMachine, mainPlant));
                }

                foreach (Themes theme in machineThemes)
                {
                    // The played flag gives one fade per crossing, not one per frame. With value
                    // 0.1, a diff of 0.12 fades the layer in once, and falling to 0.08 fades it
                    // out once.
                    if (percentageDiff > theme.value)
                    {
                        if (!theme.played)
                        {
                            theme.played = true;
                            StartCoroutine(crossFade(30, null, theme.source)); //30 seconds fadein of the machine song
                        }
                    }
                    else
                    {
                        if (theme.played)
                        {
                            theme.played = false;
                            StartCoroutine(crossFade(30, theme.source, null));
                        }

                    }
                }
            }
            else if (current == TileType.Plant)
            {
                if (percentageDiff > 0.05f)
                {
                    current = TileType.Machine;
                    StartCoroutine(crossFade(30, mainPlant, mainMachine));
                }

                foreach (Themes theme in plantThemes)
                {
                    // Plant values are negative, so this is true once plants lead by more than the
                    // threshold.
                    if (percentageDiff < theme.value)
                    {
                        if (!theme.played)
                        {
                            theme.played = true;
                            StartCoroutine(crossFade(30, null, theme.source));
                        }

                    }
                    else
                    {
                        if (theme.played)
                        {
                            theme.played = false;
                            StartCoroutine(crossFade(30, theme.source, null));
                        }
                    }
                }
            }


            //extra drum tracks to play when percentage are a certain feel
            if (nature)
            {
                // The drums switch at zero with no band, so they can change before the main theme
                // does.
                if (percentageDiff > 0)
                {
                    nature = false;
                    StartCoroutine(crossFade(15, plantDrumBigLoop, machineDrumBigLoop));
                }

            }
            else
            {
                if (percentageDiff < 0)
                {
                    nature = true;
                    StartCoroutine(crossFade(15, machineDrumBigLoop, plantDrumBigLoop));
                }
            }
        }
    }
    public static void winGame()
    {
        // Without a started MainAudio there are no sources to change.
        if (mainAudio != null)
        {
            mainAudio.endScreenMusic(true);
        }
    }

    public static void loseGame()
    {
        if(mainAudio != null)
        {
            mainAudio.endScreenMusic(false);
        }
    }

    /// <summary>
    /// The fades run on while muted, so unMute plays the layers that lead by then.
    /// </summary>
    public static void mute()
    {
        //mute all audio sources on the listener
        if (mainAudio != null)
        {
            // Takes every AudioSource on the listener's object, including ones other code added
            // there, and keeps them in sources for unMute.
            AudioListener listener = (AudioListener)FindObjectOfType(typeof(AudioListener));

            sources = listener.GetComponents<AudioSource>();

            for (int i = 0; i < sources.Length; i++)
            {
                sources[i].mute = true;
            }
        }
    }

    public static void unMute()
    {
        // sources is filled only by mute, so mute must have run before this loop has an array to
        // use.
        if (mainAudio != null)
        {
            // Unmutes the sources that mute found on the listener.
            for (int i = 0; i < sources.Length; i++)
            {
                sources[i].mute = false;
            }           
        }
    }

    public void endScreenMusic(bool win)
    {
        // The end clip starts at volume 0 from Start and reaches MASTER_VOLUME through the last
        // fade below.
        endScreenAmbienceSource.clip = win ? winAmbienceClip : loseAmbienceClip;
        endScreenAmbienceSource.Play();

        // Stops the running fades and the opening, so no theme fades in after the end.
        StopAllCoroutines();
        playTheme = false;

        // Every other layer fades to silence over two seconds.
        StartCoroutine(crossFade(2, mainPlant, null));
        StartCoroutine(crossFade(2, mainMachine, null));
        StartCoroutine(crossFade(2, gameAmbienceSource, null));

        foreach (Themes theme in plantThemes)
        {
            StartCoroutine(crossFade(2, theme.source, null));
        }

        foreach (Themes theme in machineThemes)
        {
            StartCoroutine(crossFade(2, theme.source, null));
        }

        StartCoroutine(crossFade(2, machineDrumBigLoop, null));
        StartCoroutine(crossFade(2, plantDrumBigLoop, null));
        StartCoroutine(crossFade(2, null, endScreenAmbienceSource));


    }

    IEnumerator AmbienceOrMainTheme()
    {

        float minutes = 0.5f; //how long before the game turns on the music
        playTheme = false;

        StopCoroutine("crossFade");

        // Main themes, layers and drums fade out. The game ambience fades from its starting volume
        // toward MASTER_VOLUME over two seconds.
        StartCoroutine(crossFade(4, mainMachine, null));
        StartCoroutine(crossFade(4, mainPlant, null));

        foreach (Themes theme in plantThemes)
        {
            StartCoroutine(crossFade(2, theme.source, null));
        }

        foreach (Themes theme in machineThemes)
        {
            StartCoroutine(crossFade(2, theme.source, null));
        }

        StartCoroutine(crossFade(6, machineDrumBigLoop, null));
        StartCoroutine(crossFade(6, plantDrumBigLoop, null));
        StartCoroutine(crossFade(2, null, gameAmbienceSource));

        // Half a minute gives a 30-second wait before the themes follow the tile counts.
        yield return new WaitForSeconds(minutes * 60); //wait before turning on the music

        playTheme = true;

        // The game ambience fades out over 20 seconds while the themes take over.
        StartCoroutine(crossFade(20, gameAmbienceSource, null));

        playTheme = true;

        // nature is set to the side that does not lead, so the first drum check in updateMainAudio
        // crossfades into the leader's drum. With diff 0.1 it becomes true, and the next update
        // fades the machine drum in over 15 seconds. At exactly 0 it is false and no drum fade
        // starts from here.
        if (percentageDiff > 0)
        {
            nature = true;
        }
        else
        {
            nature = false;
        }

        // Same trick: current points at the losing side, so the next update crossfades into the
        // leading main theme. Inside the -0.02 to 0.05 band, the plant theme fades in directly, and
        // the plant drum too unless machines lead, when the next update fades the machine drum in.
        if (percentageDiff < -0.02)
        {
            current = TileType.Machine;
        }
        else if (percentageDiff > 0.05)
        {
            current = TileType.Plant;
        
        }
        else
        {
            StartCoroutine(crossFade(30, null, mainPlant));
            if (percentageDiff <= 0)
            {
                StartCoroutine(crossFade(20, null, plantDrumBigLoop));
            }
        
        }

    }

    private void startPauseAmbiance()
    {

        // Covers a pause that arrives before Start has created the source.
        if (pauseAmbiance == null)
        {
            Debug.LogWarning("pauseAmbiance null. Not setting master volume...");
            return;
        }

        // The volume jumps to MASTER_VOLUME with no fade, and Play restarts the clip on each
        // pause.
        pauseAmbiance.volume = MASTER_VOLUME;

        pauseAmbiance.Play();
    }

    private void stopPauseAmbiance()
    {

        // Only the volume drops; the looping source keeps playing silently until the next pause.
        pauseAmbiance.volume = 0;

       
    }

    private void pauseAudio(bool pause)
    {
        // Pausing checks only gameAmbienceSource and resuming only mainMachine; both are set in
        // Start, so these catch calls made before it.
        if (pause)
        {
            if (gameAmbienceSource == null)
            {
                Debug.LogWarning("gameAmbienceSource is null");
                return;
            }
            gameAmbienceSource.Pause();

            mainMachine.Pause();
            mainPlant.Pause();
            plantDrumBigLoop.Pause();
            machineDrumBigLoop.Pause();
            foreach (Themes theme in plantThemes)
            {
                theme.source.Pause();
            }
            foreach (Themes theme in machineThemes)
            {
                theme.source.Pause();
            }
        }
        else
        {
            if (mainMachine == null)
            {
                Debug.LogWarning("mainMachine is null");
                return;
            }
            gameAmbienceSource.Play();
            mainMachine.Play();
            mainPlant.Play();
            plantDrumBigLoop.Play();
            machineDrumBigLoop.Play();
            foreach (Themes theme in plantThemes)
            {
                theme.source.Play();
            }

            foreach (Themes theme in machineThemes)
            {
                theme.source.Play();
            }
         }

    }
    

    /*
     * fadeTime: fading time
     * from: sound to stop
     * to: sound to start
     * */
    IEnumerator crossFade(float fadeTime, AudioSource from, AudioSource to)
    {

        // Fades also run while the music is muted, so unMute finds the volumes they reached.
        float originalFadeTime = fadeTime;
        // fadeTime counts down, so t runs from 1 to 0. from goes from its starting volume to 0,
        // and to from its starting volume toward MASTER_VOLUME. In a 30-second fade, after 15
        // seconds t is 0.5, so a from source that began at 0.05 sits at 0.025.
        bool isFading = true;

        // A null from or to fades just one side; its start value stays 0 and is never read.
        float fromVolume = 0;
        float toVolume = 0;

        if (from != null)
        {
            fromVolume = from.volume;
        }

        if (to != null)
        {
            toVolume = to.volume;
        }

        

        // The loop also ends when play mode stops.
        while (Application.isPlaying && isFading)
        {
            fadeTime -= Time.deltaTime;
            float t = fadeTime / originalFadeTime;
            // The loop ends on the first frame past zero with no final write, so volumes keep the
            // last frame's values.
            if (fadeTime < 0)
            {
                isFading = false;
                yield break;
            }

            if (from != null)
            {
                from.volume = Mathf.Lerp(0, fromVolume, t);
            }

            if (to != null)
            {
                to.volume = Mathf.Lerp(MASTER_VOLUME, toVolume, t);
            }

            yield return null;
            }
    }

    /// <summary>
    /// Replaces the counts read by updateMainAudio; the ref only passes the reference in and
    /// nothing is written back.
    /// </summary>
    public void SetDictionary(ref Dictionary<TileType, int> _dictionary){
        dictionary = _dictionary;
    }

    
    /// <summary>
    /// Static, so it is shared by every MainAudio; mute fills it and unMute reads it.
    /// </summary>
    public static AudioSource[] sources;
    private static MainAudio mainAudio;
    private float originalVolume;
}


/// <summary>
/// One theme layer: its looping source, whether updateMainAudio has faded it in, and its signed
/// threshold against percentageDiff.
/// </summary>
public class Themes
{
    public AudioClip clip;
    public AudioSource source;
    public bool played;
    public float value;
   
}
