/*
 * Shows a scrolling credits screen on a fixed 640 x 480 area. The text texture starts at the
 * bottom edge (y 480) and moves up 30 pixels per second, drawn over the background and under the
 * edge overlay. The scene switches to MainMenu on a Fire1 release or once the text has scrolled
 * away.
 */
using UnityEngine;

public class Credits : MonoBehaviour
{
    public Texture2D creditsBaggrund;
    public Texture2D creditsKanter;
    public Texture2D creditsTekst;

    private Rect fullScreenRect;
    private Rect creditsTekstRect;
    private float upText;
    private float _upText;

    void Start()
    {
        fullScreenRect = new Rect(0, 0, 640, 480);
        _upText = 480;
        upText = 480;
    }

    void Update()
    {
        upText -= Time.deltaTime * 30;

        // At -1024 the 1024-pixel-tall text is fully above the top; starting from 480, that takes
        // 1504 / 30, about 50 seconds.
        if (Input.GetButtonUp("Fire1") || upText < -1024)
        {
            loadMainMenu();
        }
    }

    void loadMainMenu()
    {
        audio.Stop();
        Application.LoadLevel("MainMenu");
    }

    public void OnGUI()
    {
        GUI.DrawTexture(fullScreenRect, creditsBaggrund);

        GUI.DrawTexture(new Rect(47, upText, 546, 1024), creditsTekst);
        GUI.DrawTexture(fullScreenRect, creditsKanter);
    }
}
