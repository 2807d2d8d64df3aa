/*
 * Draws the main menu with Unity's immediate-mode GUI and keeps the music and sound choices in
 * PlayerPrefs as the strings "True" and "False". Start normalises both keys and loads textures
 * from Resources. Update toggles a quit dialog on Escape and keeps the music object in line with
 * the stored music key. OnGUI draws one of three screens each pass: the quit dialog, the settings
 * panel, or the main button column. PlayButtonSound reads the sound key on every click, so a
 * settings change applies at the next click.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class Menu : MonoBehaviour
{
  private Texture2D mainMenuBtnBG;
  private Texture missionBtn;
  private Texture settingBtn;
  private Texture settingTex;
  private Texture startBtn;
  private Texture instructionBG;
  private Texture backText;
  private Texture musicOnText;
  private Texture musicOffText;
  private Texture texShare;
  private Texture texApp;
  private Texture texSoundOn;
  private Texture texSoundOff;
  private Texture texTitle;
  private Texture texBG;
  private Texture texQuit;
  private Texture texTryMe;
  private Texture menuTex;
  private Texture okTex;
  public AudioClip buttonClick;
  public GameObject MenuAudio;
  /// <summary>
  /// Static, so the quit-dialog flag is shared by every Menu instance. Escape flips it and the
  /// dialog's second button clears it.
  /// </summary>
  [NonSerialized]
  public static bool isQuit = false;

  private bool Setting = false;
  private bool istexTryMe = true;
  public GUISkin mySkin;
  /// <summary>
  /// Screen size is captured when the component is created, and every layout rect in OnGUI is a
  /// fraction of SW and SH. For example, on 1280x720 the first menu button starts at x=1011.2,
  /// y=352.8.
  /// </summary>
  private float SW = Screen.width;
  private float SH = Screen.height;
  /// <summary>
  /// A square with sides 0.256 of the screen height, placed in the lower-left corner. On a 720-high
  /// screen each side is 184.32 and the top edge is at y=535.68.
  /// </summary>
  private Rect rectTryMe = new Rect(0, Screen.height - Screen.height * .256f, Screen.height * .256f, Screen.height * .256f);

  // Use this for initialization
  public virtual void Start()
  {
    // Any stored value other than "False" takes the else branch and is rewritten as "True". From
    // here on, each key holds one of the two strings.
    if (PlayerPrefs.GetString("MusicOn") == "False")
    {
      PlayerPrefs.SetString("MusicOn", "False");
      PlayerPrefs.Save();
      MenuAudio.SetActive(false);
    }
    else
    {
      PlayerPrefs.SetString("MusicOn", "True");
      PlayerPrefs.Save();
      MenuAudio.SetActive(true);
    }
    if (PlayerPrefs.GetString("SoundOn") == "False")
    {
      PlayerPrefs.SetString("SoundOn", "False");
      PlayerPrefs.Save();
    }
    else
    {
      PlayerPrefs.SetString("SoundOn", "True");
      PlayerPrefs.Save();
    }
    // Sound effects are muted by skipping playback in PlayButtonSound, not by volume, so the
    // global volume stays at full.
    AudioListener.volume = 1f;
    LoadMyResources();
  }

  // Update is called once per frame
  public virtual void Update()
  {

    if (Input.GetKeyDown(KeyCode.Escape)) isQuit = !isQuit;
    // The music key is re-read each frame, so the music object follows it whatever set it. The
    // settings buttons also set the object directly for the current frame.
    if (PlayerPrefs.GetString("MusicOn") == "True") MenuAudio.gameObject.SetActive(true);
    if (PlayerPrefs.GetString("MusicOn") == "False") MenuAudio.gameObject.SetActive(false);
  }

  public virtual void OnGUI()
  {

    GUI.skin = mySkin;

    // The background is drawn first so every later texture and button layers over it.
    GUI.DrawTexture(new Rect(0, 0, SW, SH), menuTex);
    if (isQuit)
    {
      GUI.DrawTexture(new Rect(0, 0, SW, SH), texBG);
      GUI.DrawTexture(new Rect(SW * .25f, SH * .3f, SW * .5f, SH * .421f), texQuit);
      // Both dialog buttons have empty labels, so only the texQuit artwork beneath shows them.
      // Their widths and heights are fractions of SH, not SW.
      if (GUI.Button(new Rect(SW * 0.26f, SH * 0.3f + SH * 0.28f, SH * 0.25f, SH * .13f), string.Empty, mySkin.customStyles[0])) Application.Quit();
      if (GUI.Button(new Rect(SW * 0.26f + SW * 0.335f, SH * 0.3f + SH * 0.28f, SH * 0.25f, SH * .13f), string.Empty, mySkin.customStyles[0])) isQuit = false;
    }
    else
    {
      if (istexTryMe) GUI.DrawTexture(new Rect(1, 0, Screen.height * .512f, Screen.height * .256f), texTryMe);

      // The title image is hidden only while the left button is held inside rectTryMe, and is
      // shown again on any pass where that check fails.
      if (rectTryMe.Contains(Input.mousePosition) && Input.GetMouseButton(0) && istexTryMe) istexTryMe = false; else istexTryMe = true;

      if (!Setting)
      {
        if (GUI.Button(new Rect(SW * .79f, SH * .49f, SW * .2f, SH * 0.1f), missionBtn, mySkin.customStyles[0]))
        {
          PlayButtonSound();
          // Starts the large activity indicator before the blocking load of level index 2.
          StartCoroutine(Load());
          Application.LoadLevel(2);
        }
        if (GUI.Button(new Rect(SW * .79f, SH * .61f, SW * .2f, SH * 0.1f), settingBtn, mySkin.customStyles[0]))
        {
          PlayButtonSound();
          Setting = true;
        }
        //: SHARE APP :
        if (GUI.Button(new Rect(SW * .79f, SH * .73f, SW * .2f, SH * 0.1f), texShare, mySkin.customStyles[0]))
        {
          PlayButtonSound();
          SocialNetworks.ShareURL("Ultimate commando raid strike", "https://play.google.com/store/apps/details?id=com.selbeza.Ultimate.commando.raid.strike");
        }
        //: MORE APP :
        if (GUI.Button(new Rect(SW * .79f, SH * .85f, SW * .2f, SH * 0.1f), texApp, mySkin.customStyles[0]))
        {
          PlayButtonSound();
          Application.OpenURL("https://play.google.com/store/search?q=selbeza");
        }
      }
      // Setting is tested again rather than with else, so a click on settings switches to the
      // panel within the same OnGUI pass.
      if (Setting)
      {

        GUI.DrawTexture(new Rect(0, 0, SW, SH), texBG);
        GUI.DrawTexture(new Rect(SW * .242f, SH * .25f, SW * .5f, SH * .5f), settingTex);
        //: Music ON/OFF :
        if (PlayerPrefs.GetString("MusicOn") == "True")
        {
          // Each toggle shows the texture for the current state. A click writes the opposite value
          // and saves at once, so the other texture is drawn from the next pass. These toggles
          // play no click sound.
          if (GUI.Button(new Rect(SW * 0.34f, SH * 0.4f, SW * 0.31f, SH * .1f), musicOnText, mySkin.customStyles[0]))
          {
            MenuAudio.SetActive(false);
            PlayerPrefs.SetString("MusicOn", "False");
            PlayerPrefs.Save();
          }
        }
        else
        {
          if (GUI.Button(new Rect(SW * 0.34f, SH * 0.4f, SW * 0.31f, SH * .1f), musicOffText, mySkin.customStyles[0]))
          {
            MenuAudio.SetActive(true);
            PlayerPrefs.SetString("MusicOn", "True");
            PlayerPrefs.Save();
          }
        }
        //: Sound ON/OFF :
        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
          // Only the stored key changes here, and PlayButtonSound reads it.
          if (GUI.Button(new Rect(SW * 0.34f, SH * 0.52f, SW * 0.31f, SH * .1f), texSoundOn, mySkin.customStyles[0]))
          {
            PlayerPrefs.SetString("SoundOn", "False");
            PlayerPrefs.Save();
          }
        }
        else
        {
          if (GUI.Button(new Rect(SW * 0.34f, SH * 0.52f, SW * 0.31f, SH * .1f), texSoundOff, mySkin.customStyles[0]))
          {
            PlayerPrefs.SetString("SoundOn", "True");
            PlayerPrefs.Save();
          }
        }
        //: Ok button :
        if (GUI.Button(new Rect(SW * 0.44f, SH * 0.65f, SW * .1f, SH * 0.1f), okTex, mySkin.customStyles[0]))
        {
          PlayButtonSound();
          Setting = false;
        }
      }
    }
  }

  public virtual void PlayButtonSound()
  {

    // When sound is on, the click plays twice: as a one-shot at this object's position and through
    // the attached AudioSource.
    if (PlayerPrefs.GetString("SoundOn") == "True")
    {
      AudioSource.PlayClipAtPoint(buttonClick, this.transform.position);
      this.audio.PlayOneShot(buttonClick);
    }
  }

  public virtual void LoadMyResources()
  {

    // Paths are looked up in Resources folders. Load returns null for a missing asset, and the
    // cast passes that null on to the field.
    mainMenuBtnBG = (Texture2D)Resources.Load("buttonsBg", typeof(Texture2D));
    missionBtn = (Texture)Resources.Load("play", typeof(Texture));
    settingBtn = (Texture)Resources.Load("settings", typeof(Texture));
    settingTex = (Texture)Resources.Load("settings-dai", typeof(Texture));
    instructionBG = (Texture)Resources.Load("instructionBG", typeof(Texture));
    musicOnText = (Texture)Resources.Load("music-on", typeof(Texture));
    musicOffText = (Texture)Resources.Load("music-off", typeof(Texture));
    texShare = (Texture)Resources.Load("share", typeof(Texture));
    texApp = (Texture)Resources.Load("more", typeof(Texture));
    texSoundOn = (Texture)Resources.Load("sound-on", typeof(Texture));
    texSoundOff = (Texture)Resources.Load("sound-off", typeof(Texture));
    texBG = (Texture)Resources.Load("texBG", typeof(Texture));
    texQuit = (Texture)Resources.Load("texQuit", typeof(Texture));
    texTryMe = (Texture)Resources.Load("TITLE-2", typeof(Texture));
    menuTex = (Texture)Resources.Load("menu-screen", typeof(Texture));
    okTex = (Texture)Resources.Load("Ok-Btn", typeof(Texture));
  }

  public virtual IEnumerator Load()
  {

    Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
    Handheld.StartActivityIndicator();
    // A zero wait makes the coroutine yield once and end. The indicator is not stopped here.
    yield return new WaitForSeconds(0);
  }

  public virtual void Main()
  {
  }
}
