/*
 * A GUITexture button. It shows the normal texture, switches to mouseOver or mouseDown as the
 * pointer moves over it and presses, and plays the loaded sound on press. On release it sends
 * value by SendMessage: to this GameObject as ButtonPress when sendMessageObject is empty,
 * otherwise to that object as OnButtonPress.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class ButtonScipt : MonoBehaviour
{
    private GUITexture thisGUITexture;

    public GameObject sendMessageObject;
    public Texture normal;
    public Texture mouseOver;
    public Texture mouseDown;
    private AudioClip sound;
    public string value = "NotSetYet";

    void Awake()
    {
        thisGUITexture = guiTexture;
        thisGUITexture.texture = normal;
        sound = Resources.Load("Knap") as AudioClip;
    }

    void OnMouseUp()
    {
        if (sendMessageObject == null)
            gameObject.SendMessage("ButtonPress", value);
        else
            sendMessageObject.SendMessage("OnButtonPress", value);
    }

    void OnMouseDown()
    {
        AudioLoader.playSound(sound);
        // mouseDown and mouseOver are optional; when null, the texture is left as it is, and
        // OnMouseExit still restores normal.
        if (mouseDown != null)
            thisGUITexture.texture = mouseDown;
    }

    void OnMouseEnter()
    {
        if (mouseOver != null)
            thisGUITexture.texture = mouseOver;
    }

    void OnMouseExit()
    {
        thisGUITexture.texture = normal;
    }
}
