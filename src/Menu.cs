/*
 * Draws and drives the main menu as hand-placed textures in a 640 by 480 layout with
 * immediate-mode GUI. Start hands the hover callback to InputController, reads the settings
 * instance and lays out one Rect per button. OnGUI picks a hover, active or inactive texture for
 * each Rect from the mouse position, unlock flags, language and mute flags. Update tests clicks
 * against the same Rects and changes scenes, language, mute flags, full screen or the help page.
 * The help overlay state lives in MainGUI.helpRef, so OnGUI draws whatever page Update set, and
 * while a page is open Update ignores every other button.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    /// <summary>
    /// These textures are assigned in the inspector; each button has a hover image and an active or
    /// default one, and the lockable or toggled buttons also have an inactive image.
    /// </summary>
    public Texture2D bg;
    public Texture2D credits_default;
    public Texture2D credits_hover;
    public Texture2D dk_small_active;
    public Texture2D dk_small_hover;
    public Texture2D dk_small_inactive;
    public Texture2D eng_small_active;
    public Texture2D eng_small_hover;
    public Texture2D eng_small_inactive;
    public Texture2D exit_hover;
    public Texture2D exit_active;
    public Texture2D learn_how_active;
    public Texture2D learn_how_hover;
    public Texture2D level1_active;
    public Texture2D level1_hover;
    public Texture2D level2_active;
    public Texture2D level2_hover;
    public Texture2D level2_inactive;
    public Texture2D level3_active;
    public Texture2D level3_hover;
    public Texture2D level3_inactive;
    public Texture2D level4_active;
    public Texture2D level4_dk_active;
    public Texture2D level4_dk_hover;
    public Texture2D level4_dk_inactive;
    public Texture2D level4_hover;
    public Texture2D level4_inactive;
    public Texture2D randomLevelInactiveENG;
    public Texture2D randomLevelActiveENG;
    public Texture2D randomLevelHoverENG;
    public Texture2D randomLevelInactiveDK;
    public Texture2D randomLevelActiveDK;
    public Texture2D randomLevelHoverDK;
    public Texture2D laer_at_active;
    public Texture2D laer_at_hover;
    public Texture2D music_active;
    public Texture2D music_hover;
    public Texture2D music_inactive;
    public Texture2D sound_active;
    public Texture2D sound_hover;
    public Texture2D sound_inactive;
    public Texture2D fullScreen_default;
    public Texture2D fullScreen_hover;


    /// <summary>
    /// These hold the tutorial and help page textures for the current language; languageGui fills
    /// them, and OnGUI draws them without checking the language itself.
    /// </summary>
    private Texture2D picked_tutorial_hover;
    private Texture2D picked_tutorial_active;


    /// <summary>
    /// This is the instance from GameSettings.getInstance, read for selectedLanguage and written
    /// when a language button is clicked.
    /// </summary>
    private GameSettings gameLanguage;
    /// <summary>
    /// Update plays this click sound for the language, mute, info and full-screen buttons; Start
    /// replaces the inspector value with a clip loaded from Resources.
    /// </summary>
    public AudioClip sound;


    public Texture2D hr1Dk;
    public Texture2D hr2Dk;
    public Texture2D hr3Dk;

    public Texture2D hr1Eng;
    public Texture2D hr2Eng;
    public Texture2D hr3Eng;
    public Texture2D info_default;
    public Texture2D info_hover;
    private Texture2D pickedHr1;
    private Texture2D pickedHr2;
    private Texture2D pickedHr3;

    /// <summary>
    /// Start fixes these screen-space button areas. OnGUI draws into them and Update tests the
    /// mouse against the same values, so moving a button only means changing its Rect in Start.
    /// </summary>
    private Rect fullScreenRect;
    private Rect tutorialRect;
    private Rect lvl1Rect;
    private Rect lvl2Rect;
    private Rect lvl3Rect;
    private Rect lvl4Rect;
    private Rect lvlRandomRect;
    private Rect creditsRect;
    private Rect engRect;
    private Rect dkRect;
    private Rect musicRect;
    private Rect effectRect;
    private Rect exitRect;
    private Rect infoRect;
    private Rect fullScreenButtonRect;
    
    /// <summary>
    /// This holds the Rect of the hovered button in the current OnGUI pass, or an all-zero Rect
    /// when there is none; the end of OnGUI compares against that zero Rect to decide whether to
    /// play the hover clip.
    /// </summary>
    private Rect hoveringover;

    /// <summary>
    /// These are progress flags for the K, A, R, E, N key sequence in Update; a flag that has been
    /// set stays set for the life of the component.
    /// </summary>
    bool k, a, r, e, n;

    /// <summary>
    /// This clip is handed to AudioLoader.playOneSound together with the hovered Rect.
    /// </summary>
    public AudioClip hover;

    /// <summary>
    /// Start assigns this callback to InputController.returnFunction; it records the hovered Rect
    /// so the end of OnGUI can decide on the hover sound.
    /// </summary>
    public void setHover(Rect hover)
    {
        hoveringover = hover;
    }


    
    public void OnGUI()
    {
        // The hover is cleared at the start of every pass, so it only counts if a button reports
        // the mouse in this same pass; OnGUI can run several times per frame, once per GUI event.
        hoveringover = new Rect(0, 0, 0,0);
        // The background is drawn first because later DrawTexture calls paint over earlier ones.
        GUI.DrawTexture(fullScreenRect, bg);


        //"laer at spille"
        if (InputController.isMouseOverWithDelegate(tutorialRect))
        {
            GUI.DrawTexture(tutorialRect, picked_tutorial_hover);
        }
        else
        {
            GUI.DrawTexture(tutorialRect, picked_tutorial_active);
        }

        //level1
        if (InputController.isMouseOverWithDelegate(lvl1Rect))
        {
            GUI.DrawTexture(lvl1Rect, level1_hover);
        }
        else
        {
            GUI.DrawTexture(lvl1Rect, level1_active);
        }

        //level2
        if (GameSettings.level2unlocked)
        {
            if (InputController.isMouseOverWithDelegate(lvl2Rect))
            {
                GUI.DrawTexture(lvl2Rect, level2_hover);
            }
            else
            {
                GUI.DrawTexture(lvl2Rect, level2_active);
            }
            
        }
        else//if level is not unlocked
        {
            // A locked level draws only its inactive image and ignores hover, which matches Update
            // checking the same unlock flag before it loads the level.
            GUI.DrawTexture(lvl2Rect, level2_inactive);
        }

        //level3
        if (GameSettings.level3unlocked)
        {
            if (InputController.isMouseOverWithDelegate(lvl3Rect))
            {
                GUI.DrawTexture(lvl3Rect, level3_hover);
            }
            else
            {
                GUI.DrawTexture(lvl3Rect, level3_active);
            }
            
        }
        else//if level is not unlocked
        {
            GUI.DrawTexture(lvl3Rect, level3_inactive);
        }

        //level4
        if (gameLanguage.selectedLanguage == Language.English)
        {
            // Level 4 and the random level have separate English and Danish images, so they are
            // chosen here by language rather than through languageGui.
            if (GameSettings.level4unlocked)
            {
                if (InputController.isMouseOverWithDelegate(lvl4Rect))
                {
                    GUI.DrawTexture(lvl4Rect, level4_hover);
                }
                else
                {
                    GUI.DrawTexture(lvl4Rect, level4_active);
                }

            }
            else//if level is not unlocked
            {
                GUI.DrawTexture(lvl4Rect, level4_inactive);
            }

            //random level
            if (GameSettings.levelRandomUnlocked)
            {
                if (InputController.isMouseOverWithDelegate(lvlRandomRect))
                {
                    GUI.DrawTexture(lvlRandomRect, randomLevelHoverENG);
                }
                else
                {
                    GUI.DrawTexture(lvlRandomRect, randomLevelActiveENG);
                }
              
            }
            else//if level is not unlocked
            {
                GUI.DrawTexture(lvlRandomRect, randomLevelInactiveENG);
            }




        }
        else if (gameLanguage.selectedLanguage == Language.Danish)
        {
            if (GameSettings.level4unlocked)
            {
                if (InputController.isMouseOverWithDelegate(lvl4Rect))
                {
                    GUI.DrawTexture(lvl4Rect, level4_dk_hover);
                }
                else
                {
                    GUI.DrawTexture(lvl4Rect, level4_dk_active);
                }

            }
            else//if level is not unlocked
            {
                GUI.DrawTexture(lvl4Rect, level4_dk_inactive);
            }
            //random level
            if (GameSettings.levelRandomUnlocked)
            {
                if (InputController.isMouseOverWithDelegate(lvlRandomRect))
                {
                    GUI.DrawTexture(lvlRandomRect, randomLevelHoverDK);
                }
                else
                {
                    GUI.DrawTexture(lvlRandomRect, randomLevelActiveDK);
                }
               
            }
            else//if level is not unlocked
            {
                GUI.DrawTexture(lvlRandomRect, randomLevelInactiveDK);
            }
        }
       
        //credits
        if (InputController.isMouseOverWithDelegate(creditsRect))
        {
            GUI.DrawTexture(creditsRect, credits_hover);
        }
        else
        {
            GUI.DrawTexture(creditsRect, credits_default);
        }

        //engelsk
        if (InputController.isMouseOverWithDelegate(engRect))
        {
            // The hover image comes first; otherwise the flag of the language that is not selected
            // is dimmed. For example, with Danish selected the English button draws
            // eng_small_inactive and the Danish one draws dk_small_active.
            GUI.DrawTexture(engRect, eng_small_hover);
        }
        else
        {
            if (gameLanguage.selectedLanguage == Language.Danish)
            {
                GUI.DrawTexture(engRect, eng_small_inactive);
            }
            else
            {
                GUI.DrawTexture(engRect, eng_small_active);
            }
           
        }

        //dansk
        if (InputController.isMouseOverWithDelegate(dkRect))
        {
            GUI.DrawTexture(dkRect, dk_small_hover);
        }
        else
        {
            if (gameLanguage.selectedLanguage == Language.English)
            {
                GUI.DrawTexture(dkRect, dk_small_inactive);
            }
            else
            {
                GUI.DrawTexture(dkRect, dk_small_active);
            }
            
        }

        //music
        if (InputController.isMouseOverWithDelegate(musicRect))
        {
            // A mute button shows its inactive image while the matching GameSettings flag is true.
            GUI.DrawTexture(musicRect, music_hover);
        }
        else
        {
            if (GameSettings.musikMuted)
            {
                GUI.DrawTexture(musicRect, music_inactive);
            }
            else
            {
                GUI.DrawTexture(musicRect, music_active);
            }
           
        }

        //effect
        if (InputController.isMouseOverWithDelegate(effectRect))
        {
            GUI.DrawTexture(effectRect, sound_hover);
        }
        else
        {
            if (GameSettings.effectsMuted)
            {
                GUI.DrawTexture(effectRect, sound_inactive);
            }
            else
            {
                GUI.DrawTexture(effectRect, sound_active);
            }
           
        }
        //turns exit off if it is a webplayer
        if (!Application.isWebPlayer)
        {
            //exit
            if (InputController.isMouseOverWithDelegate(exitRect))
            {
                // In the web player, Exit is not drawn and Update skips its click as well; Start
                // also shifts creditsRect right in that case.
                GUI.DrawTexture(exitRect, exit_hover);
            }
            else
            {
                GUI.DrawTexture(exitRect, exit_active);
            }
        }
        
            //info
            if (InputController.isMouseOverWithDelegate(infoRect))
            {
                GUI.DrawTexture(infoRect, info_hover);
            }
            else
            {
                GUI.DrawTexture(infoRect, info_default);
            }

            //fullskræm
            if (InputController.isMouseOverWithDelegate(fullScreenButtonRect))
            {
                GUI.DrawTexture(fullScreenButtonRect, fullScreen_hover);
            }
            else
            {
                GUI.DrawTexture(fullScreenButtonRect, fullScreen_default);
            }
            //HelpPage
            GUI.depth = 10;
            // The help page covers the whole 640 by 480 area over the buttons; noPage draws
            // nothing, so the menu stays visible.
            if (MainGUI.helpRef == MainGUI.helpReferance.page1)
            {
                GUI.DrawTexture(fullScreenRect, pickedHr1);
            }
            else if (MainGUI.helpRef == MainGUI.helpReferance.page2)
            {
                GUI.DrawTexture(fullScreenRect, pickedHr2);
            }
            else if (MainGUI.helpRef == MainGUI.helpReferance.page3)
            {
                GUI.DrawTexture(fullScreenRect, pickedHr3);
            }
            else if (MainGUI.helpRef == MainGUI.helpReferance.noPage)
            {
            }
        GUI.depth = -10;
            
            // Plays the hover clip only when some rect reported a hover during this pass.
            // Otherwise AudioLoader.resetRect is called, so the same sound plays again on the next
            // hover.
            if (hoveringover != (new Rect(0,0,0,0)))
            {
                AudioLoader.playOneSound(hover, hoveringover);
            }
            else
            {
                AudioLoader.resetRect();
            }
        
    }

    /// <summary>
    /// Settings and languageGui must run here, before OnGUI first reads gameLanguage and the picked
    /// textures.
    /// </summary>
    public void Start()
    {
        InputController.returnFunction = setHover;
        InputController.RectExceptions = new Rect[] { fullScreenRect };
        gameLanguage = GameSettings.getInstance();
        languageGui();

        // The layout assumes a 640 by 480 screen, with every Rect in GUI pixels measured from the
        // top-left corner.
        fullScreenRect = new Rect(0f, 0f, 640f, 480f);

        sound = Resources.Load("Knap") as AudioClip;



        // Each Rect is x, y, width, height; for example, lvl1Rect spans x 301 to 455 and y 183 to
        // 238. Some Rects overlap, such as musicRect (x 169 to 216) and effectRect (x 213 to 264);
        // Update's else-if chain then gives a click to whichever is tested first, which is music.
        tutorialRect = new Rect(190, 270, 260, 87);
        lvl1Rect = new Rect(301, 183, 154, 55);
        lvl2Rect = new Rect(481, 164, 170, 63);
        lvl3Rect = new Rect(389, 92, 166, 61);
        lvl4Rect = new Rect(480, 37, 163, 63);
        lvlRandomRect = new Rect(324, 17, 153, 50);
        creditsRect = new Rect(368, 432, 176, 53);
        engRect = new Rect(55, 432, 45, 50);
        dkRect = new Rect(101, 432, 43, 46);
        musicRect = new Rect(169, 435, 47, 43);
        effectRect = new Rect(213, 432, 51, 50);
        exitRect = new Rect(548, 434, 91, 41);
        infoRect = new Rect(0, 424, 57, 55);
        fullScreenButtonRect = new Rect(284, 435, 41, 41);
        
        // The web player has no exit button, so credits moves 100 pixels right, from x 368 to 468,
        // into the area exitRect would use.
        if (Application.isWebPlayer)
        {
            creditsRect = new Rect(468, 432, 176, 53);
        }
    }

    /// <summary>
    /// Copies the selected language's tutorial and help page textures into the picked fields; any
    /// value other than Danish gets the English set. Update calls this again after each language
    /// click, so OnGUI shows the new images on its next pass.
    /// </summary>
    public void languageGui()
    {
        switch (gameLanguage.selectedLanguage)
        {
            case Language.Danish:
                {
                    picked_tutorial_hover = laer_at_hover;
                    picked_tutorial_active = laer_at_active;

                    pickedHr1 = hr1Dk;
                    pickedHr2 = hr2Dk;
                    pickedHr3 = hr3Dk;
                    break;
                }

            case Language.English:
            default:
                {
                    picked_tutorial_hover = learn_how_hover;
                    picked_tutorial_active = learn_how_active;

                    pickedHr1 = hr1Eng;
                    pickedHr2 = hr2Eng;
                    pickedHr3 = hr3Eng;
                    break;
                }
        }
       }



    /// <summary>
    /// Handles clicks once per frame against the same Rects OnGUI draws. Actions fire on the frame
    /// Fire1 is released, so a click belongs to the button the mouse is over at release.
    /// </summary>
    private void Update()
    {
        // This is a hidden key sequence: K, then A, R and E in order, then N loads the "tester"
        // scene. Each step needs the earlier flags, but other keys may be pressed between steps,
        // and nothing clears the flags.
        if(Input.GetKeyDown(KeyCode.K))
        {
            k = true;
        }else if(Input.GetKeyDown(KeyCode.A) && k)
        {
            a = true;
        }
        else if(Input.GetKeyDown(KeyCode.R) && k && a)
        {
            r = true;
        }
        else if(Input.GetKeyDown(KeyCode.E) && k && a && r)
        {
            e = true;
        }
        else if(Input.GetKeyDown(KeyCode.N) && k && a && r && e)
        {
            Application.LoadLevel("tester");
        }

        //HelpPage
        if(MainGUI.helpRef != MainGUI.helpReferance.noPage)//quits on click
        {
            // While a help page is open, each click over the full-screen area advances it from
            // page1 to page2 to page3 to noPage. The else-if chain keeps the buttons underneath
            // from reacting meanwhile.
            if(InputController.isMouseOver(fullScreenRect) && Input.GetButtonUp("Fire1"))
            {
                if (MainGUI.helpRef == MainGUI.helpReferance.page1)
                {
                    MainGUI.helpRef = MainGUI.helpReferance.page2;
                }
                else if (MainGUI.helpRef == MainGUI.helpReferance.page2)
                {
                    MainGUI.helpRef = MainGUI.helpReferance.page3;
                }
                else if (MainGUI.helpRef == MainGUI.helpReferance.page3)
                {
                    MainGUI.helpRef = MainGUI.helpReferance.noPage;
                }
                    
            }
        }
        //"laer at spille"
        else if (InputController.isMouseOver(tutorialRect))
        {
            // Only one button is tested per frame: the first Rect in this chain that reports the
            // mouse wins, even where Rects overlap.
            if(Input.GetButtonUp("Fire1"))
            goToScreen("tutorial");
        }

        //level 1
        else if (InputController.isMouseOver(lvl1Rect))
        {
            if (Input.GetButtonUp("Fire1"))
            goToScreen("lvl1");
        }

        //level 2
        else if (InputController.isMouseOver(lvl2Rect))
        {
            // A locked level ignores clicks, using the same flag OnGUI uses to draw it inactive.
            if (Input.GetButtonUp("Fire1") && GameSettings.level2unlocked)
            {
                goToScreen("lvl2");
            }
        }

        //level 3
        else if (InputController.isMouseOver(lvl3Rect))
        {
            if (Input.GetButtonUp("Fire1") && GameSettings.level3unlocked)
            {
                goToScreen("lvl3");
            }
        }

        //level 4
        else if (InputController.isMouseOver(lvl4Rect))
        {
            if (Input.GetButtonUp("Fire1") && GameSettings.level4unlocked)
            {
                goToScreen("lvl4");
            }
        }

        //random
        else if (InputController.isMouseOver(lvlRandomRect))
        {
            if (Input.GetButtonUp("Fire1") && GameSettings.levelRandomUnlocked)
            {
                goToScreen("random");
            }
        }

        //credits
        else if (InputController.isMouseOver(creditsRect))
        {
            if (Input.GetButtonUp("Fire1"))
            {
                goToScreen("credits");
            }
        }
        //engelsk
        else if(InputController.isMouseOver(engRect))
        {
            // A language change plays the click sound, writes the shared setting and refreshes the
            // picked textures.
            if (Input.GetButtonUp("Fire1"))
            {
                AudioLoader.playSound(sound);
                gameLanguage.selectedLanguage = Language.English;
                languageGui();
            }
        }
        //dansk
        else if(InputController.isMouseOver(dkRect))
        {
            if (Input.GetButtonUp("Fire1"))
            {
                AudioLoader.playSound(sound);
                gameLanguage.selectedLanguage = Language.Danish;
                languageGui();
            }
        }
        else if (InputController.isMouseOver(musicRect))
        {
            if (Input.GetButtonUp("Fire1"))
            {
                AudioLoader.playSound(sound);
                // changeMuteOn returns the negated flag, so each click flips the stored mute
                // setting.
                GameSettings.musikMuted = changeMuteOn(GameSettings.musikMuted);
            }
        }
        else if (InputController.isMouseOver (effectRect))
        {
            if (Input.GetButtonUp("Fire1"))
            {
                AudioLoader.playSound(sound);
                GameSettings.effectsMuted = changeMuteOn(GameSettings.effectsMuted);
            }
        }
        else if (InputController.isMouseOver(exitRect) && !Application.isWebPlayer)
        {
            if (Input.GetButtonUp("Fire1"))
            {
                // goToScreen("exit") calls Application.Quit; this branch is only tested outside
                // the web player, matching OnGUI.
                goToScreen("exit");
            }
        }

        else if (InputController.isMouseOver(infoRect))
        {
            if (Input.GetButtonUp("Fire1"))
            {
                AudioLoader.playSound(sound);
                // Opens the help overlay at page1; from then on, the branch at the top of Update
                // handles clicks instead of the buttons.
                MainGUI.helpRef = MainGUI.helpReferance.page1;
            }
        }
        else if (InputController.isMouseOver(fullScreenButtonRect))
        {
            if (Input.GetButtonUp("Fire1"))
            {
                AudioLoader.playSound(sound);
                if (Screen.fullScreen)
                {
                    Screen.fullScreen = false;
                }
                else 
                {
                    Screen.fullScreen = true;
                }
            }
        }
       

    }

    /// <summary>
    /// Returns the negation of its argument and the caller stores the result back; for example,
    /// musikMuted false becomes true.
    /// </summary>
    private bool changeMuteOn(bool toBeMutedorOnMuted)
    {
         if(toBeMutedorOnMuted)
        {
            toBeMutedorOnMuted = false;
        }
        else
        {
            toBeMutedorOnMuted = true;
        }
        return toBeMutedorOnMuted;
    }

    /// <summary>
    /// Maps a short choice key to a scene load or to quitting. An unknown key only logs an error
    /// and leaves the current scene as it is.
    /// </summary>
    public static void goToScreen(string choice)
    {
        switch (choice)
        {
            case "exit":
                Application.Quit();
                break;

            case "menu":
                Application.LoadLevel("MainMenu");
                break;

            case "tutorial":
                Application.LoadLevel("tutorial");
                break;

            case "lvl1":
                Application.LoadLevel("level1");
                break;

            case "lvl2":
                Application.LoadLevel("level2");
                break;

            case "lvl3":
                Application.LoadLevel("level3");
                break;

            case "lvl4":
                Application.LoadLevel("level4");
                break;

            case "random":
                Application.LoadLevel("random");
                break;

            // Reloads the current scene by its build index.
            case "retry":
                Application.LoadLevel(Application.loadedLevel);
                break;

            case "credits":
                Application.LoadLevel("credits");
                break;

            default:
                Debug.LogError("Saa doede baby");
                break;

        }
    }
}
