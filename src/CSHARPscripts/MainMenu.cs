/*
 * Runs the main menu as a state machine on m_state: Update advances the timed states (fades,
 * server polling, asynchronous level loading) and OnGUI draws the dialog for the current state,
 * whose buttons set the next state. On start it either shows the menu or, when the level ended a
 * day, reads the play data from GameGlobals, scores the day in CalcScore, writes the result back
 * to GameGlobals and into an autosave, and opens the day results. Game data is held in one set of
 * fields that is filled from GameGlobals or Savegame and copied out to both before a level load or
 * a save. The static s_rankLastDay and s_pointsLastDay outlive scene loads and keep the rank and
 * points handed to the level, which CalcScore needs to work out points earned. Starting, loading
 * or continuing a game fades out, loads scene 2 asynchronously behind a progress bar, and then
 * destroys this component.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;

/// <summary>
/// Needs a SerialChecker on the same GameObject, which Awake fetches, and gains two AudioSources at
/// runtime in InitAudio. Every rectangle in the drawing code is laid out on a fixed 1600 by 900
/// canvas, so right-aligned items are placed as 1600 minus their width and centred dialogs as (1600
/// - width) / 2 and (900 - height) / 2.
/// </summary>
public class MainMenu : MonoBehaviour
{
    /**
     * Windowed mode (true) or fullscreen mode (false)
     */
    public bool windowed;

    /**
     * The skin for all GUI elements
     */
    public GUISkin guiSkin;

    /**
     * The music that will be played in the mainmenu
     */
    public AudioClip music;

    /**
     * The sound that will be played when the user clicks a menubutton
     */
    public AudioClip sfxButton;

    /**
     * The movietexture, that gets played in the background
     */
    public MovieTexture movieTexture;

    /**
     * A 1x1 pixel black texture
     */
    public Texture textureBlack;

    /**
     * A 1x1 pixel white texture
     */
    public Texture textureWhite;

    /**
     * The texture representing a phone used by the phone-activation method
     */
    public Texture iconPhone;

    /**
     * The texture representing the internet used by the serial-check method
     */
    public Texture iconInternet;

    /**
     * The logo width
     */
    public int logoWidth;

    /**
     * The logo height
     */
    public int logoHeight;

    /**
     * The logo texture
     */
    public Texture logoTexture;

    /**
     * The demo logo width
     */
    public int demoLogoWidth;

    /**
     * The demo logo height
     */
    public int demoLogoHeight;

    /**
     * The demo logo texture
     */
    public Texture demoLogoTexture;

    /**
     * An array of vocals that will be played in case of a promotion
     */
    public AudioClip[] vocalsPromotion;

    /**
     * An array of vocals that will be played in case of a degradation
     */
    public AudioClip[] vocalsDegradation;

    /** The FadeTime lenght */
    private const float FADE_TIME = 1.0f;

    /** The level that will be loaded after this mainmenu */
    private const int LEVEL_TO_BE_LOADED = 2;

    /** The games version number */
    private const string GAME_VERSION = "Version 1.0";

    /** The solnenix url, used by demo version */
    private const string SOLNENIX_URL = "http://www.solnenix.example/";

    /** The current state */ 
    private State m_state;

    /** The game settings */
    private Settings m_settings;

    /** The game texts */
    private TextManager m_textManager;

    /** Checks if the serial number is valid */
    private SerialChecker m_serialChecker;

    /** The audiosource for effects */
    private AudioSource m_audioSourceSfx;

    /** The audiosource for music */
    private AudioSource m_audioSourceMusic;

    /** Used to store the old settings in case the user pressed esc or cancel */
    private float m_oldSfxVolume;
    /// <summary>
    /// These snapshots are filled by the Options button in DrawMainMenu just before the state
    /// switches to Options, and the Cancel button in DrawOptionsDialog writes each of them back
    /// into Settings; nothing else reads them.
    /// </summary>
    private float m_oldMusicVolume;
    private float m_oldMasterVolume;
    private float m_oldMouseSensitivity;
    private bool  m_oldMouseAxisInverted;
    /// <summary>
    /// Restored with SetVideoMode as a whole Resolution value, not as an index into the list of
    /// supported modes.
    /// </summary>
    private Resolution m_oldResolution;
    private int   m_oldQualityLevel;
    private int   m_oldObjectDetail;
    private int   m_oldRealtimeReflections;
    private int   m_oldShadowQuality;
    private bool  m_oldSSAO;
    private bool  m_oldAntialiasing;
    private bool  m_oldHDR;
    private int   m_oldLengthOfDay;

    /** The selected tab in the options dialog */
    private int m_optionsToolbarInt;

    /** The captions of the options toolbar */
    string[] m_optionsToolbarStrings;

    /** Used for fade-effects */
    private float m_fadeTime;
    /// <summary>
    /// Opacity from 0 to 1 that OnGUI passes to GUIHelper.SetAlpha in the fade states; FadeIn
    /// raises it with the elapsed time and FadeOut lowers it, and each pins it to exactly 1 or 0
    /// when its fade ends.
    /// </summary>
    private float m_fadeAlpha;
    /// <summary>
    /// Music volume for the current fade frame, worked out in Update as the fade fraction times the
    /// configured music volume; e.g. 0.25 seconds into a fade-in with music volume 0.8 gives 0.2.
    /// </summary>
    private float m_fadeMusic;

    /** the currently selected savegame in the list */
    private string m_savegameFilename;

    /**
     * The index of the selected savegame
     */
    private int m_savegameFileIndex;

    /**
     * Position in scrollview
     */
    private Vector2 m_savegameScrollPos;

    /**
     * the list of all savegame files
     */
    private FileInfo[] m_savegameFileList;

    /**
     * All GUI Styles that we use in the menu:
     * m_styleToggleButton: Font-Color = Black, Background-Color = White (used in options-dialog)
     * m_styleDialogBox: The background box that all dialogs have
     * m_styleLargeButton: A button with increased fontsize
     * m_styleLabelMiddleLeft: Font-Alignment = Middle-Left (used in outputboxes)
     * m_styleLabelMiddleLeftRed: Like m_styleLabelMiddleLeft, but with red-font-color
     * m_styleLabelMiddleLeftGreen: Like m_styleLabelMiddleLeft, but with green-font-color
     * m_styleLabelMiddleLeftBold: like m_styleLabelMiddleLeft, but with Bold-fontsize
     * m_styleLabelMiddleRight: Font-Alignment = Middle-Right (used in outputboxes)
     * m_styleLabelMiddleCenter: Font-Alignment = Middle-Center (used in outputboxes)
     * m_styleLabelMiddleCenterRed: Font-Alignment = Middle-Center, Font-Color = Red
     * m_styleLabelMiddleCenterGreen: Font-Alignment = Middle-Center, Font-Color = Green
     * m_styleLabelLargeUpperLeft: Like m_styleLabelMiddleLeft, but with larger Fontsize
     * m_styleLabelLargeMiddleCenter: Like m_styleLabelMiddleLeft, but with larger Fontsize
     * m_styleButtonArrowLeft: Left arrow-button
     * m_styleButtonArrowRight: Right arrow-button
     * m_styleDisabledButton: A button with grayish color used to show that the button is currently disabled
     * m_styleFileListLabel: Used in the list of savegames
     * m_styleFileListButton: Used in the list of savegames, green if hover with mouse-cursor
     * m_guiStyleCreditsLabel: Used in credits dialog
     * m_guiStyleLabelWarning: Used in warnings (red font color)
     * m_guiStyleSerialTextField: Used in the serial-number-activation window
     * m_guiStyleSerialTextFieldLarge: Same as above, but with larger font-size
     * m_guiStyleSerialHyphen: Basically a textlabel
     * m_guiStyleTextSmall: Small fontsize, used in output-boxes
     * m_guiStyleButtonPhone: A button for showing a phone (button not visible, only the icon is used)
     */
    private GUIStyle m_styleToggleButton;
    /// <summary>
    /// Taken by name from guiSkin in InitGuiStyles and used as found, without any changes made
    /// here.
    /// </summary>
    private GUIStyle m_styleDialogBox;
    private GUIStyle m_styleLargeButton;
    /// <summary>
    /// Copies of the skin's textfield style used as read-only value boxes: centred for the current
    /// values in the Options dialog, left-aligned for the selected savegame name under the file
    /// lists.
    /// </summary>
    private GUIStyle m_styleLabelFieldMiddleCenter;
    private GUIStyle m_styleLabelFieldMiddleLeft;
    /// <summary>
    /// The label variants from here on are built in InitGuiStyles as new GUIStyle copies of a skin
    /// style, with only the alignment, colour or word wrap changed, so changing them leaves the
    /// skin's own styles alone.
    /// </summary>
    private GUIStyle m_styleLabelMiddleLeft;
    private GUIStyle m_styleLabelMiddleLeftRed;
    private GUIStyle m_styleLabelMiddleLeftGreen;
    private GUIStyle m_styleLabelMiddleLeftBold;
    private GUIStyle m_styleLabelMiddleRight;
    private GUIStyle m_styleLabelMiddleCenter;
    private GUIStyle m_styleLabelMiddleCenterRed;
    private GUIStyle m_styleLabelMiddleCenterGreen;
    private GUIStyle m_styleLabelLargeUpperLeft;
    private GUIStyle m_styleLabelLargeMiddleCenter;
    private GUIStyle m_styleButtonArrowLeft;
    private GUIStyle m_styleButtonArrowRight;
    /// <summary>
    /// Draws a button-shaped GUI.Label where an action is not available yet; because it is a label,
    /// clicks on it do nothing, and the real button takes its place once the condition holds.
    /// </summary>
    private GUIStyle m_styleDisabledButton;
    private GUIStyle m_styleFileListLabel;
    /// <summary>
    /// Unselected rows in both savegame lists are buttons in this style, while the selected row is
    /// drawn as a label in m_styleFileListLabel, so clicking the current selection again has no
    /// effect.
    /// </summary>
    private GUIStyle m_styleFileListButton;
    private GUIStyle m_guiStyleCreditsLabel;
    private GUIStyle m_guiStyleLabelWarning;
    private GUIStyle m_guiStyleSerialTextField;
    private GUIStyle m_guiStyleSerialTextFieldLarge;
    private GUIStyle m_guiStyleSerialHyphen;
    private GUIStyle m_guiStyleTextSmall;
    /// <summary>
    /// Used for both corner icon buttons: the phone icon in the internet dialog and the internet
    /// icon in the phone dialog, each of which switches to the other dialog.
    /// </summary>
    private GUIStyle m_guiStyleButtonPhone;

    /** request by GetBackgroundLoadProgress() in LoadLevelWait-State */
    private AsyncOperation m_asyncOperation;

    /** Users game data that gets loaded from savegame */
    private float m_tankstandF01;
    /// <summary>
    /// Game-state snapshot carried between the level, the savegames and this menu:
    /// GetDataFromGameGlobals or GetDataFromSavegame fill it, and PassDataToGameGlobals and
    /// PassDataToSavegame copy it out again. The suffixes F01 and F04 to F11 match the GameGlobals
    /// array indices 0 and 3 to 10, which is the suffix minus one.
    /// </summary>
    private float m_tankstandF04;
    private float m_tankstandF05;
    private float m_tankstandF06;
    private float m_tankstandF07;
    private float m_tankstandF08;
    private float m_tankstandF09;
    private float m_tankstandF10;
    private float m_tankstandF11;
    private float m_wasserstandF01;
    private float m_wasserstandF04;
    private float m_wasserstandF05;
    private float m_wasserstandF06;
    private float m_wasserstandF07;
    private float m_wasserstandF08;
    private float m_wasserstandF09;
    private float m_wasserstandF10;
    private float m_wasserstandF11;
    private float m_feuerloescherFuellstandF01;
    private float m_feuerloescherFuellstandF04;
    private float m_feuerloescherFuellstandF05;
    private float m_feuerloescherFuellstandF06;
    private float m_feuerloescherFuellstandF07;
    private float m_feuerloescherFuellstandF08;
    private float m_feuerloescherFuellstandF09;
    private float m_feuerloescherFuellstandF10;
    private float m_feuerloescherFuellstandF11;
    private float m_atemluftFuellstandF01;
    private float m_atemluftFuellstandF04;
    private float m_atemluftFuellstandF05;
    private float m_atemluftFuellstandF06;
    private float m_atemluftFuellstandF07;
    private float m_atemluftFuellstandF08;
    private float m_atemluftFuellstandF09;
    private float m_atemluftFuellstandF10;
    private float m_atemluftFuellstandF11;
    /// <summary>
    /// Vitality values pass through the menu unchanged; no code here reads or alters them apart
    /// from the copies in and out.
    /// </summary>
    private float m_vitalityKondition;
    private float m_vitalityKraft;
    private float m_vitalityMuedigkeit;
    private float m_vitalityPermanentKondition;
    private float m_vitalityPermanentKraft;
    private float m_vitalityPermanentMuedigkeit;
    /// <summary>
    /// Also copied in and out unchanged, like the vitality values.
    /// </summary>
    private int   m_lieblingsBMA;
    private int   m_lieblingsBMACount;
    /// <summary>
    /// Set when the tutorial question is answered (true for No) and set to true on every load path;
    /// handed on as GameGlobals.skip_tutorial.
    /// </summary>
    private bool  m_skipTutorial;
    /// <summary>
    /// True on the new-game path and false on the load path; handed on as GameGlobals.neues_spiel.
    /// </summary>
    private bool  m_newGameStarted;
    /// <summary>
    /// Points still missing to the next rank, set at the end of CalcScore; it is zero on a day with
    /// a rank change or at rank 7, and the day-results text mentions it only when it is positive.
    /// </summary>
    private int   m_pointsRequired;
    /// <summary>
    /// Set by CalcScore for the day just scored; DrawNewRankDialog picks its headline and text from
    /// m_hasBeenPromoted.
    /// </summary>
    private bool  m_hasBeenPromoted;
    private bool  m_hasBeenDegraded;
    /// <summary>
    /// Rank index; CalcScore keeps it from 0 to 7 by decrementing only above 0 and incrementing
    /// only below 7, and GetRankAsString maps each value to a text ID.
    /// </summary>
    private int   m_rank;
    /// <summary>
    /// Points within the current rank: CalcScore sets them to 0 on promotion and floors them at 0,
    /// while the value before flooring decides degradation.
    /// </summary>
    private int   m_points;
    /// <summary>
    /// Score returned by the level minus the points handed to it, never below 0; shown red when 0
    /// and green otherwise.
    /// </summary>
    private int   m_pointsEarned;
    /// <summary>
    /// Points after deductions and bonus, floored at 0, taken before a promotion would reset
    /// m_points; this is the bold new score in the day results.
    /// </summary>
    private int   m_pointsTotal;
    private int   m_daysPlayed;
    private int   m_daysWithoutAccident;
    /// <summary>
    /// Deduction amounts that CalcScore copies from GameGlobals constants when their condition
    /// holds; a field is only assigned when its condition is true, so otherwise it keeps its
    /// earlier value on this instance.
    /// </summary>
    private int   m_punktabzugEinsatzFehlgeschlagen;
    private int   m_punktabzugUnnoetigeInstandsetzung;
    private int   m_punktabzugFehlerhafteBeleuchtung;
    private int   m_punktabzugZaunkontrolleUnvollstaendig;
    private int   m_punktabzugWegerechtVerstoss;
    /// <summary>
    /// Bonus amount added by CalcScore when GameGlobals.richtigeInstandsetzung is set.
    /// </summary>
    private int   m_bonuspunkteRichtigeInstandsetzung;
    /// <summary>
    /// Static so they outlive the scene change: LoadLevelBegin stores the rank and points handed to
    /// the level, and after the level the next Start uses them to compute points earned and to show
    /// the previous values.
    /// </summary>
    private static int s_rankLastDay;
    private static int s_pointsLastDay;

    /** Set until the menu has been started once */
    private static bool s_veryFirstStart = true;

    /**
     * The serial block data, id = 1234-5678-ABCD-EF12
     * where serialblocks are 1234, 5678, ABCD, EF12
     */
    private string m_strMacAddress = string.Empty;
    /// <summary>
    /// Four serial blocks of up to four characters each, bound to the text fields of both
    /// activation dialogs and turned to upper case every frame; switching between the internet and
    /// phone dialogs keeps what was typed.
    /// </summary>
    private string m_strSerialBlock1 = string.Empty;
    private string m_strSerialBlock2 = string.Empty;
    private string m_strSerialBlock3 = string.Empty;
    private string m_strSerialBlock4 = string.Empty;
    /// <summary>
    /// Extra code entered only in the phone dialog and passed to the RegisterGame overload that
    /// returns its answer directly.
    /// </summary>
    private string m_strSerialHash = string.Empty;

    /**
     * Holds a description of the serial-error we got from server
     */
    private string m_strSerialError = string.Empty;

    /**
     * The server's feedback
     */
    private SerialServerResponse m_serialServerResponse;

    /**
     * Awake-Function
     */
    private void Awake()
    {
        // Keeps this GameObject alive through the asynchronous load started in LoadLevelBegin, so
        // Update can keep polling the load and OnGUI can keep drawing the progress bar until the
        // new scene is ready.
        DontDestroyOnLoad(this);

        // Load settings
        m_settings = Settings.Instance;
        // When stored settings cannot be loaded, the defaults are restored and saved at once, so
        // the next start loads the defaults as well.
        if (!m_settings.Load())
        {
            m_settings.Restore();
            m_settings.Save();
        }

        // Load texts
        m_textManager = TextManager.Instance;
        // TextManager is a shared instance, so the texts are loaded only on the first menu start;
        // later starts after returning from the level reuse the loaded texts.
        if (!m_textManager.TextsLoaded)
        {
            m_textManager.LoadTexts("Texts", m_settings.GetLanguage());
        }

        // Check videomode validity
        if (!m_settings.IsVideoModeSupported(m_settings.GetVideoMode()))
        {
            // A stored video mode that the display does not support is replaced with the best
            // supported one and saved before Update first compares it with the screen.
            m_settings.SetVideoMode(m_settings.GetBestVideoMode());
            m_settings.Save();
        }

        // Serialchecker
        m_serialChecker = GetComponent<SerialChecker>();
    }

    /**
     * Start-Function
     */
    private void Start()
    {
        // Reset Timescale in case the last exit condition was manual (ESC press)
        Time.timeScale = 1.0f;

        // Show the Cursor
        Screen.lockCursor = false;
        Screen.showCursor = true;

        // Fade-Effect
        m_fadeTime = 0;
        m_fadeAlpha = 0;
        m_fadeMusic = 0;

        // Reset Options 
        m_savegameFilename = string.Empty;
        // Index -2 means nothing is selected in either savegame list, -1 is the new-savegame row
        // of the save dialog, and 0 or more indexes m_savegameFileList.
        m_savegameFileIndex = -2;
        m_savegameScrollPos = Vector2.zero;
        m_optionsToolbarInt = 0;
        // Four captions, one per Options tab; DrawOptionsDialog switches on indices 0 to 3 in this
        // same order: video, audio, input, game.
        m_optionsToolbarStrings = new string[4];
        m_optionsToolbarStrings[0] = m_textManager.GetText("ID_VIDEO");
        m_optionsToolbarStrings[1] = m_textManager.GetText("ID_AUDIO");
        m_optionsToolbarStrings[2] = m_textManager.GetText("ID_INPUT");
        m_optionsToolbarStrings[3] = m_textManager.GetText("ID_GAME");

        // Audio
        InitAudio(); 

        // GUI icons and styles
        InitGuiStyles();

        // Apply changed qulitylevel
        m_settings.ApplyQualityLevel();

        // Music
        m_audioSourceMusic.Play();

        // Video
        movieTexture.Stop();
        // Stopping first rewinds the movie, so each menu start plays it from the beginning;
        // looping keeps the background running however long the menu stays open.
        movieTexture.loop = true;

        // Play movie in background
        movieTexture.Play();

        // Fixed switch for the serial activation flow; with the value false, Start goes straight
        // to the main menu or to the day results, and the serial states are entered only through
        // EnterSerialFadeIn.
        const bool isSerialActivationRequired = false;

        // Remember that the menu has been started once
        if (s_veryFirstStart)
        {
            // Static, so the flag stays cleared across the scene changes that bring the player
            // back to the menu.
            s_veryFirstStart = false;
        }

        // If utilized, first show the serial number entering box
        if (isSerialActivationRequired)
        {
            // Set the state
            m_state = State.EnterSerialFadeIn;
        }

        else
        {
            // Game normal or was it quit manually?
            if (GameGlobals.ingameExitCondition == GameGlobals.INGAME_EXIT_CONDITION.NONE ||
                GameGlobals.ingameExitCondition == GameGlobals.INGAME_EXIT_CONDITION.MANUAL_EXIT)
            {
                // Reset these helper globals
                s_rankLastDay = 0;
                // NONE is a fresh launch and MANUAL_EXIT a level left early; both clear the
                // last-day helpers and show the menu. Any other exit condition ends a day, and the
                // else branch then has to run in order: GetDataFromGameGlobals, then CalcScore
                // while s_pointsLastDay still holds the old points, then the copies to GameGlobals
                // and Savegame, and the autosave last so it holds the scored values.
                s_pointsLastDay = 0;

                // Show the mainmenu
                m_state = State.FadeInMainMenu;
            }

            // Game was quit due to finishing day
            else
            {
                // Get data from management object
                GetDataFromGameGlobals();

                // Get the score
                CalcScore();

                // Pass data back to management object
                PassDataToGameGlobals();

                // Pass data to savegame object
                PassDataToSavegame();

                // Create the autosavegame
                Savegame.CreateAutosave();

                // Start game results
                m_state = State.DayResultsFadeIn;
            }
        }
    }

    /**
     * Initializes all audio devices and loads audiofiles
     */
    private void InitAudio()
    {
        // Create the gameobjects we need (sfx and music)
        m_audioSourceSfx = this.gameObject.AddComponent<AudioSource>();
        // The effects source holds sfxButton as its clip, but PlaySfx plays through PlayOneShot
        // with the sfx volume as scale, and that scale multiplies the source volume set here and
        // in Update; e.g. a volume of 0.5 makes the click sound at 0.25.
        m_audioSourceSfx.volume = m_settings.GetSfxVolume();
        m_audioSourceSfx.clip = sfxButton;

        // Music
        m_audioSourceMusic = this.gameObject.AddComponent<AudioSource>();
        m_audioSourceMusic.volume = m_settings.GetMusicVolume();
        m_audioSourceMusic.clip = music;
        // Looping keeps the menu music going for as long as the menu is open; the fade states then
        // drive its volume between 0 and the configured level.
        m_audioSourceMusic.loop = true;
        m_audioSourceMusic.volume = m_settings.GetMusicVolume();
        // With playOnAwake off, the music starts only from the Play call in Start, after the fade
        // state that ramps its volume has been chosen.
        m_audioSourceMusic.playOnAwake = false;

        // Unpause all audiolisteners and apply settings
        AudioListener.pause = false;
        // AudioListener.volume scales all output, so the master volume multiplies the per-source
        // volumes above; setting pause to false unpauses audio in case it was left paused before
        // the menu scene started.
        AudioListener.volume = m_settings.GetMasterVolume();

        //  Use the systems default speakermode for now
        AudioSettings.speakerMode = AudioSettings.driverCaps;
    }

    /**
     * Initializes all GUI styles
     */
    void InitGuiStyles()
    {
        // Find styles used in OnGui
        m_styleToggleButton = guiSkin.FindStyle("ButtonToggle");
        // Styles are looked up by name in the assigned skin; no null check follows, so each name
        // has to exist in guiSkin for the dialogs to draw with their intended look.
        m_styleDialogBox = guiSkin.FindStyle("window");
        m_styleLargeButton = guiSkin.FindStyle("LargeButton");
        m_styleDisabledButton = guiSkin.FindStyle("DisabledButton");
        m_styleButtonArrowLeft = guiSkin.FindStyle("ButtonArrowLeft");
        m_styleButtonArrowRight = guiSkin.FindStyle("ButtonArrowRight");
        m_styleFileListLabel = guiSkin.FindStyle("FileListLabel");
        m_styleFileListButton = guiSkin.FindStyle("FileListButton");

        // Font-Position is Middle-Left (used in dialog-box)
        m_styleLabelMiddleLeft = new GUIStyle(guiSkin.GetStyle("label"));
        // Each variant below copies a base skin style (label, LabelBold, LargeLabel, textfield or
        // SmallText) and overrides only what its name says, so a font change in the skin carries
        // over to all of them.
        m_styleLabelMiddleLeft.alignment = TextAnchor.MiddleLeft;

        // Font-Position is Middle-Left, but with Red Text colour (used in dialog box)
        m_styleLabelMiddleLeftRed = new GUIStyle(guiSkin.GetStyle("label"));
        m_styleLabelMiddleLeftRed.alignment = TextAnchor.MiddleLeft;
        m_styleLabelMiddleLeftRed.normal.textColor = Color.red;

        // Font-Position is Middle-Left, but with green Text colour (used in dialog box)
        m_styleLabelMiddleLeftGreen = new GUIStyle(guiSkin.GetStyle("label"));
        m_styleLabelMiddleLeftGreen.alignment = TextAnchor.MiddleLeft;
        m_styleLabelMiddleLeftGreen.normal.textColor = Color.green;

        // Font-Position is Middle-Left, but with Bold Font (used in dialog box)
        m_styleLabelMiddleLeftBold = new GUIStyle(guiSkin.GetStyle("LabelBold"));
        m_styleLabelMiddleLeftBold.alignment = TextAnchor.MiddleLeft;

        // Font-Position is Middle-Right (used in dialog-box)
        m_styleLabelMiddleRight = new GUIStyle(guiSkin.GetStyle("label"));
        m_styleLabelMiddleRight.alignment = TextAnchor.MiddleRight;

        // Font-Position is Middle-Center (used in dialog-box)
        m_styleLabelMiddleCenter = new GUIStyle(guiSkin.GetStyle("label"));
        m_styleLabelMiddleCenter.alignment = TextAnchor.MiddleCenter;

        // Font-Position is Middle-Center, Color is red (used in dialog-box)
        m_styleLabelMiddleCenterRed = new GUIStyle(guiSkin.GetStyle("LabelBold"));
        m_styleLabelMiddleCenterRed.alignment = TextAnchor.MiddleCenter;
        m_styleLabelMiddleCenterRed.normal.textColor = Color.red;

        // Font-Position is Middle-Center, Color is green (used in dialog-box)
        m_styleLabelMiddleCenterGreen = new GUIStyle(guiSkin.GetStyle("LabelBold"));
        m_styleLabelMiddleCenterGreen.alignment = TextAnchor.MiddleCenter;
        m_styleLabelMiddleCenterGreen.normal.textColor = Color.green;

        // Font-Position is Upper-Left, Larger Fontsize (used in dialog-box)
        m_styleLabelLargeUpperLeft = new GUIStyle(guiSkin.GetStyle("LargeLabel"));
        m_styleLabelLargeUpperLeft.alignment = TextAnchor.UpperLeft;

        // Font-Position is Middle-Center, Larger Fontsize (used in dialog-box)
        m_styleLabelLargeMiddleCenter = new GUIStyle(guiSkin.GetStyle("LargeLabel"));
        m_styleLabelLargeMiddleCenter.alignment = TextAnchor.MiddleCenter;

        // Font-Position is Middle-Left, Textfield (used in dialog-box)
        m_styleLabelFieldMiddleLeft = new GUIStyle(guiSkin.GetStyle("textfield"));
        m_styleLabelFieldMiddleLeft.alignment = TextAnchor.MiddleLeft;

        // Font-Position is Middle-Center, Textfield (used in dialog-box)
        m_styleLabelFieldMiddleCenter = new GUIStyle(guiSkin.GetStyle("textfield"));
        m_styleLabelFieldMiddleCenter.alignment = TextAnchor.MiddleCenter;

        // Warning
        m_guiStyleLabelWarning = new GUIStyle(guiSkin.GetStyle("label"));
        // Dark red given as the byte components 192, 0, 0 with full alpha; word wrap lets the long
        // warning texts of the Options dialog fill their 90-pixel-high label area.
        m_guiStyleLabelWarning.normal.textColor = new Color32(192, 0, 0, 255);
        m_guiStyleLabelWarning.alignment = TextAnchor.MiddleLeft;
        m_guiStyleLabelWarning.wordWrap = true;

        // Custom stuff
        m_guiStyleTextSmall = new GUIStyle(guiSkin.GetStyle("SmallText"));
        // The serial styles are used by both activation dialogs: the hyphen labels between the
        // blocks, the large four-character fields, and the wider field for the phone hash.
        m_guiStyleSerialHyphen = guiSkin.FindStyle("SerialHyphen");
        m_guiStyleSerialTextField = guiSkin.FindStyle("SerialTextField");
        m_guiStyleSerialTextFieldLarge = guiSkin.FindStyle("SerialTextFieldLarge");
        m_guiStyleButtonPhone = guiSkin.FindStyle("ButtonPhone");
    }

    /**
     * Update
     */
    private void Update()
    {
        // Update volume
        m_audioSourceSfx.volume = m_settings.GetSfxVolume();
        // Volumes are read from Settings every frame, so slider changes in the Options dialog are
        // heard at once; the fade cases further down set the music volume again in the same frame,
        // which is how a fade overrides this line.
        m_audioSourceMusic.volume = m_settings.GetMusicVolume();
        AudioListener.volume = m_settings.GetMasterVolume();

        // Check if changing the videomode from desktopmode-people to windowed-mode-people
        if ((m_state != State.Options) && (!windowed && !Application.isEditor))
        {
            // Has the videomode changed?
            int currentResolutionIndex = m_settings.GetVideoModeIndex(Screen.currentResolution);
            // Compares the indices of the screen's current mode and the stored mode; the check is
            // skipped while Options is open, so arrow clicks there only change the stored mode,
            // and a change takes effect on the first frame after the dialog is left.
            int desiredResolutionIndex = m_settings.GetVideoModeIndex(m_settings.GetVideoMode());

            if (currentResolutionIndex != desiredResolutionIndex)
            {
                // Hands the mode switch to Settings; windowed players and the editor never reach
                // this call because of the condition above.
                m_settings.ApplyVideoMode();
            }
        }

        // Handle states
        switch (m_state)
        {
            // Wait
            case State.WaitForServerResponse:
                // While the coroutine started by the Check button has no answer, the GUI is
                // disabled; on the first frame with any other response the GUI is enabled again
                // and the state moves to SerialOK or SerialError with the matching message.
                if (m_serialChecker.GetServerResponse() != SerialServerResponse.None)
                {
                    // Enable the GUI
                    GUI.enabled = true;

                    // Take action
                    switch (m_serialChecker.GetServerResponse())
                    {
                        // Save serial
                        case SerialServerResponse.OK:
                            m_state = State.SerialOK;
                            break;

                        // Response: error
                        case SerialServerResponse.InvalidSerial:
                            // Each error response stores its own localized message in
                            // m_strSerialError, which DrawSerialErrorDialog shows as it is.
                            m_strSerialError = m_textManager.GetText("ID_SERIAL_INVALID");
                            m_state = State.SerialError;
                            break;

                        // Response: error
                        case SerialServerResponse.TooManyRegistrations:
                            m_strSerialError = m_textManager.GetText("ID_SERIAL_TOO_MANY_REGISTRATIONS");
                            m_state = State.SerialError;
                            break;

                        // Response: error
                        case SerialServerResponse.InternalError:
                            m_strSerialError = m_textManager.GetText("ID_SERIAL_INTERNAL_ERROR");
                            m_state = State.SerialError;
                            break;
                    }
                }
                else
                {
                    // Disable the GUI
                    GUI.enabled = false;
                }
                break;

            // Serial activation: Fade in
            case State.EnterSerialFadeIn:
                // Fade-in music ramps linearly: fadeTime / FADE_TIME times the music volume,
                // clamped to 0..1, e.g. 0.5 seconds in with volume 0.6 gives 0.3. It is worked out
                // before FadeIn adds this frame's time, so it trails the GUI alpha by one frame.
                m_fadeMusic = m_fadeTime / FADE_TIME * m_settings.GetMusicVolume();
                m_fadeMusic = Mathf.Clamp01(m_fadeMusic);
                m_audioSourceMusic.volume = m_fadeMusic;
                FadeIn(State.EnterSerial);
                break;

            // Serial activation: Fade out quit
            case State.EnterSerialFadeOutQuit:
                // Fade-out music falls linearly to zero: (1 - fadeTime / FADE_TIME) times the
                // music volume, e.g. 0.25 seconds in with volume 0.8 gives 0.6.
                m_fadeMusic = (1.0f - m_fadeTime / FADE_TIME) * m_settings.GetMusicVolume();
                m_fadeMusic = Mathf.Clamp01(m_fadeMusic);
                m_audioSourceMusic.volume = m_fadeMusic;
                FadeOut(State.UserExit);
                break;

            // Serial activation: Fade out to main menu
            case State.EnterSerialFadeOutMain:
                // Only the GUI fades here; the music keeps the volume set at the top of Update,
                // and FadeInMainMenu then restarts its ramp from zero because the fade timer was
                // reset.
                FadeOut(State.FadeInMainMenu);
                break;

            // Day results: Fade in
            case State.DayResultsFadeIn:
                // Same ramp as the main-menu fade-in, used when Start has just scored a finished
                // day.
                m_fadeMusic = m_fadeTime / FADE_TIME * m_settings.GetMusicVolume();
                m_fadeMusic = Mathf.Clamp01(m_fadeMusic);
                m_audioSourceMusic.volume = m_fadeMusic;
                FadeIn(State.DayResults);
                break;

            // Fade in main menu
            case State.FadeInMainMenu:
                // Fades in both the menu and its music from the values Start set to zero.
                m_fadeMusic = m_fadeTime / FADE_TIME * m_settings.GetMusicVolume();
                m_fadeMusic = Mathf.Clamp01(m_fadeMusic);
                m_audioSourceMusic.volume = m_fadeMusic;
                FadeIn(State.MainMenu);
                break;

            // Load game: main screen: Fade out
            case State.FadeOutGameLoaded:
                // The four fade-outs that end in LoadLevelBegin differ only in the dialog OnGUI
                // draws while fading; music and GUI reach zero together after FADE_TIME.
                m_fadeMusic = (1.0f - m_fadeTime / FADE_TIME) * m_settings.GetMusicVolume();
                m_fadeMusic = Mathf.Clamp01(m_fadeMusic);
                m_audioSourceMusic.volume = m_fadeMusic;
                FadeOut(State.LoadLevelBegin);
                break;

            // New game: Day progression: Fade out
            case State.FadeOutGameStarted:
                // Entered from the tutorial question after PassDataToGameGlobals has run, so
                // GameGlobals already holds the new-game data when the load starts.
                m_fadeMusic = (1.0f - m_fadeTime / FADE_TIME) * m_settings.GetMusicVolume();
                m_fadeMusic = Mathf.Clamp01(m_fadeMusic);
                m_audioSourceMusic.volume = m_fadeMusic;
                FadeOut(State.LoadLevelBegin);
                break;

            // New game: Day progression: Fade out
            case State.FadeOutGameContinued:
                // Entered from Continue on the tutorial's day results; GameGlobals already holds
                // the data Start wrote after scoring.
                m_fadeMusic = (1.0f - m_fadeTime / FADE_TIME) * m_settings.GetMusicVolume();
                m_fadeMusic = Mathf.Clamp01(m_fadeMusic);
                m_audioSourceMusic.volume = m_fadeMusic;
                FadeOut(State.LoadLevelBegin);
                break;

            // New game: Day progression: Fade out: Rank advancement
            case State.FadeOutGameContinuedNewRank:
                // Entered from the Continue button of the new-rank dialog.
                m_fadeMusic = (1.0f - m_fadeTime / FADE_TIME) * m_settings.GetMusicVolume();
                m_fadeMusic = Mathf.Clamp01(m_fadeMusic);
                m_audioSourceMusic.volume = m_fadeMusic;
                FadeOut(State.LoadLevelBegin);
                break;

            // New game: Main screen: Fade out
            case State.FadeOutGameQuit:
                // Fades the menu and the music out before UserExit quits the application.
                m_fadeMusic = (1.0f - m_fadeTime / FADE_TIME) * m_settings.GetMusicVolume();
                m_fadeMusic = Mathf.Clamp01(m_fadeMusic);
                m_audioSourceMusic.volume = m_fadeMusic;
                FadeOut(State.UserExit);
                break;

            // Prepare loading screen
            case State.LoadLevelBegin:
                // Set helper globals
                s_rankLastDay = m_rank;
                // Records the rank and points handed to the level; after the level ends, the next
                // Start compares the returned score with s_pointsLastDay to get points earned and
                // shows both as the previous values.
                s_pointsLastDay = m_points;

                // Stop music
                m_audioSourceMusic.Stop();

                // Hide the Cursor
                Screen.showCursor = false;

                // Load the minigame
                StartCoroutine(LoadLevelCoroutine(LEVEL_TO_BE_LOADED));
                // StartCoroutine runs the coroutine up to its first yield at once, so
                // m_asyncOperation is set before the next Update reads it in LoadLevelWait;
                // switching state right away keeps this case from starting a second load.
                m_state = State.LoadLevelWait;
                break;

            // Show loading screen
            case State.LoadLevelWait:
                // isDone turns true once the scene has finished loading; until then OnGUI draws
                // the progress bar from m_asyncOperation.progress.
                if (m_asyncOperation.isDone)
                {
                    m_state = State.LoadLevelComplete;
                }
                break;

            // Loading done
            case State.LoadLevelComplete:
                m_audioSourceMusic.Stop();
                m_state = State.Terminated;
                // Destroy(this) removes only this component, not its GameObject; Terminated is set
                // first, so any Update or OnGUI still running this frame matches no state case and
                // draws no dialog.
                Destroy(this);
                break;

            // User wants to quit
            case State.UserExit:
                m_audioSourceMusic.Stop();
                m_state = State.Terminated;
                // In the editor Application.Quit has no effect, so the component stays in
                // Terminated and OnGUI draws only the background and logos.
                Application.Quit();
                break;
        }
    }

    /**
     * OnGUI
     */
    private void OnGUI()
    {
        // Set GUI style
        GUI.skin = guiSkin;

        // Use normal matrix
        GUIHelper.SetMatrix(null);

        // Background
        GUI.DrawTexture(new Rect(0, 0, 1600, 900), movieTexture);

        // Logo
        GUI.DrawTexture(new Rect(1600 - logoWidth, 0, logoWidth, logoHeight), logoTexture);

        // Write Demo at the begining and at the end
        GUI.DrawTexture(new Rect(10, 10, demoLogoWidth, demoLogoHeight), demoLogoTexture);
        // The demo logo is drawn in the top-left and, with the same 10-pixel margin, in the
        // bottom-right; e.g. a 200 by 60 texture puts the second copy at x = 1600 - 200 - 10 =
        // 1390 and y = 900 - 60 - 10 = 830.
        GUI.DrawTexture(new Rect(1600 - demoLogoWidth - 10, 900 - demoLogoHeight - 10, demoLogoWidth, demoLogoHeight), demoLogoTexture);

        // State
        switch (m_state)
        {
            // Serial number activation fade-in
            case State.EnterSerialFadeIn:
                // Fade states call SetAlpha with false and the current fade alpha, settled states
                // with true and full alpha; each fade state draws the same dialog as the state it
                // leads to or comes from, so the screen fades as one picture.
                GUIHelper.SetAlpha(false, m_fadeAlpha);
                DrawEnterSerialDialog();
                break;

            // The settled entry dialog; it stays up until the player quits, checks online or
            // switches to phone activation.
            case State.EnterSerial:
                GUIHelper.SetAlpha(true, 1.0f);
                DrawEnterSerialDialog();
                break;

            // Shown after either activation path succeeds; its OK button starts the fade-out into
            // the main menu.
            case State.SerialOK:
                GUIHelper.SetAlpha(true, 1.0f);
                DrawSerialOKDialog();
                break;

            case State.EnterSerialFadeOutMain:
                GUIHelper.SetAlpha(false, m_fadeAlpha);
                DrawSerialOKDialog();
                break;

            // SerialError, PhoneActivation, PhoneActivationError and SaveGameMain make no SetAlpha
            // call of their own before drawing.
            case State.SerialError:
                DrawSerialErrorDialog();
                break;

            case State.EnterSerialFadeOutQuit:
                GUIHelper.SetAlpha(false, m_fadeAlpha);
                DrawEnterSerialDialog();
                break;

            // Phone activation is reached only from the phone icon in the entry dialog.
            case State.PhoneActivation:
                DrawPhoneActivationDialog();
                break;

            // Shown when the phone RegisterGame overload returns false; OK goes back to the phone
            // dialog.
            case State.PhoneActivationError:
                DrawPhoneActivationErrorDialog();
                break;

            case State.WaitForServerResponse:

                // The box is drawn only while no answer has arrived; once one comes in, Update
                // switches to SerialOK or SerialError and this case is no longer reached.
                if (m_serialChecker.GetServerResponse() == SerialServerResponse.None)
                {
                    DrawWaitForServerResponseBox();
                }
                break;

            // New rank dialog
            case State.NewRank:
                // Drawn at full alpha with the rank that CalcScore has already updated.
                GUIHelper.SetAlpha(true, 1.0f);
                DrawNewRankDialog();
                break;

            // Day results fade in
            case State.DayResultsFadeIn:
                // Fades in the day results that Start has just scored.
                GUIHelper.SetAlpha(false, m_fadeAlpha);
                DrawDayResultsDialog();
                break;

            // Day results dialog
            case State.DayResults:
                // Settled day results; the save dialogs return here after saving, deleting or
                // cancelling.
                GUIHelper.SetAlpha(true, 1.0f);
                DrawDayResultsDialog();
                break;

            // Mainmenu fade in
            case State.FadeInMainMenu:
                // Fades in the main menu, either from Start or after the serial OK dialog.
                GUIHelper.SetAlpha(false, m_fadeAlpha);
                DrawMainMenu();
                break;

            // Mainmenu
            case State.MainMenu:
                // The settled main menu; most dialogs return here when closed.
                GUIHelper.SetAlpha(true, 1.0f);
                DrawMainMenu();
                break;

            // New game: skip tutorial
            case State.NewGameSkipTutorial:
                // The tutorial question shown after New Game; both answers fade out into the level
                // load.
                GUIHelper.SetAlpha(true, 1.0f);
                DrawNewGameTutorialDialog();
                break;

            // Load game: mainscreen
            case State.LoadGameMain:
                // Load dialog showing the last list fetched by GetFileList.
                GUIHelper.SetAlpha(true, 1.0f);
                DrawLoadGameMainDialog();
                break;

            // Load game: mainscreen: Error
            case State.LoadGameError:
                // Shown when Savegame.Load returns false for the selected file.
                GUIHelper.SetAlpha(true, 1.0f);
                DrawLoadGameErrorDialog();
                break;

            // Load game: confirm load
            case State.LoadGameConfirmLoad:
                // Shows the loaded savegame's values before the player confirms.
                GUIHelper.SetAlpha(true, 1.0f);
                DrawLoadGameConfirmDialog();
                break;

            // Load game: mainscreen: confirm delete
            case State.LoadGameConfirmDelete:
                // Asks before deleting the selected savegame from the load dialog.
                GUIHelper.SetAlpha(true, 1.0f);
                DrawLoadGameConfirmDeleteDialog();
                break;

            // Save game: mainscreen
            case State.SaveGameMain:
                // Save dialog showing the list fetched when the Save button was pressed.
                DrawSaveGameMainDialog();
                break;

            // Save game: mainscreen: Error
            case State.SaveGameError:
                // Shown when Savegame.Save returns false.
                GUIHelper.SetAlpha(true, 1.0f);
                DrawSaveGameErrorDialog();
                break;

            // Save game: mainscreen: confirm delete
            case State.SaveGameConfirmDelete:
                // Asks before deleting the selected savegame from the save dialog.
                GUIHelper.SetAlpha(true, 1.0f);
                DrawSaveGameConfirmDeleteDialog();
                break;

            // Save game: mainscreen: confirm overwrite
            case State.SaveGameConfirmOverwrite:
                // Reached from a selected file or from a typed name that already exists.
                GUIHelper.SetAlpha(true, 1.0f);
                DrawSaveGameConfirmOverwriteDialog();
                break;

            // Save game: mainscreen: enter new filename
            case State.SaveGameEnterFilename:
                // Name entry for a new savegame, reached from the new-savegame row.
                GUIHelper.SetAlpha(true, 1.0f);
                DrawSaveGameEnterFilenameDialog();
                break;

            // Options dialog
            case State.Options:
                // Options stay open until Cancel or OK; Update skips its video-mode check while in
                // this state.
                GUIHelper.SetAlpha(true, 1.0f);
                DrawOptionsDialog();
                break;

            // Credits dialog
            case State.Credits:
                // Credits stay open until Back.
                GUIHelper.SetAlpha(true, 1.0f);
                DrawCreditsDialog();
                break;

            // New game: Begin day 1 from tutorial: Fade out
            case State.FadeOutGameStarted:
                // Each fade-out redraws the dialog whose button started it with falling alpha, so
                // the screen the player clicked in is what fades away.
                GUIHelper.SetAlpha(false, m_fadeAlpha);
                DrawNewGameTutorialDialog();
                break;

            // Load game: mainscreen: confirm load: Fade out
            case State.FadeOutGameLoaded:
                // The load-confirm dialog fades out after Yes.
                GUIHelper.SetAlpha(false, m_fadeAlpha);
                DrawLoadGameConfirmDialog();
                break;

            // Day progression: Fade out
            case State.FadeOutGameContinued:
                // The day results fade out after Continue at tutorial end.
                GUIHelper.SetAlpha(false, m_fadeAlpha);
                DrawDayResultsDialog();
                break;

            // Day progression: Fade out: Rank advancement
            case State.FadeOutGameContinuedNewRank:
                // The new-rank dialog fades out after Continue.
                GUIHelper.SetAlpha(false, m_fadeAlpha);
                DrawNewRankDialog();
                break;

            // Mainmenu: Quit: Fade out
            case State.FadeOutGameQuit:
                // The main menu fades out after Quit.
                GUIHelper.SetAlpha(false, m_fadeAlpha);
                DrawMainMenu();
                break;

            // Show blank screen
            case State.LoadLevelBegin:
                // No dialog is drawn for the single frame spent in this state, between the end of
                // a fade-out and the loading screen.
                GUIHelper.SetAlpha(false, 0.0f);
                break;

            // Load minigame: Show Loading-Screen
            case State.LoadLevelWait:
                // Loading screen while the asynchronous load runs.
                GUIHelper.SetAlpha(true, 1.0f);
                DrawLoadingScreen();
                break;

            // Load minigame: Show Loading-Screen
            case State.LoadLevelComplete:
                // The loading screen is also drawn for the frame after loading completes, until
                // Update destroys the component.
                GUIHelper.SetAlpha(true, 1.0f);
                DrawLoadingScreen();
                break;

            // Demo screen
            case State.DemoScreen:
                // Shown after Continue on the results of a normal day.
                GUIHelper.SetAlpha(true, 1.0f);
                DrawDemoScreenDialog();
                break;
        }
    }

    /**
     * Draws the loading screen
     */
    private void DrawLoadingScreen()
    {
        // m_asyncOperation stays null until the load coroutine starts, and nothing is drawn before
        // that.
        if (m_asyncOperation != null)
        {
            float loadProgress = m_asyncOperation.progress;
            // The caption switches from the first loading text to the second at 70 percent
            // progress.
            if (loadProgress < 0.7f)
            {
                GUI.Label(new Rect(15, 820, 1580, 30), m_textManager.GetText("ID_LOADING_01"));
            }
            else
            {
                GUI.Label(new Rect(15, 820, 1580, 30), m_textManager.GetText("ID_LOADING_02"));
            }
            Rect loadingBackground = new Rect(10, 850, 1580, 40);
            // The white bar sits 5 pixels inside the black frame and its width is progress times
            // 1580 minus 10, floored at 0: progress 0 gives 0, 0.5 gives 780 and 1.0 gives 1570,
            // which is exactly the inner width of the frame.
            Rect loadingForeground = new Rect(loadingBackground.xMin + 5, loadingBackground.yMin + 5, Mathf.Max(loadProgress * loadingBackground.width - 10, 0), loadingBackground.height - 10);
            // Black is drawn first so the white bar lies on top of it.
            GUI.DrawTexture(loadingBackground, textureBlack);
            GUI.DrawTexture(loadingForeground, textureWhite);
        }
    }

    /**
     * Draws the serial OK dialog
     */
    void DrawSerialOKDialog()
    {
        // Size an position of the box
        Rect dialogRect = new Rect((1600.0f - 540.0f) / 2.0f, (900.0f - 300.0f) / 2.0f, 540.0f, 300.0f);

        // Draw the box
        GUI.Box(dialogRect, m_textManager.GetText("ID_SERIAL_OK_01"), m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // Text
                GUI.Label(new Rect(20, 50, 500, 120), m_textManager.GetText("ID_SERIAL_OK_02"));

                // OK-Button
                if (GUI.Button(new Rect(210, 240, 120, 40), m_textManager.GetText("ID_OK")))
                {
                    PlaySfx(sfxButton);
                    // OK starts EnterSerialFadeOutMain, which OnGUI draws with this same dialog as
                    // it fades, before the main menu fades in.
                    m_state = State.EnterSerialFadeOutMain;
                }
            }
            // End the group
            GUI.EndGroup();
        }
    }

    /**
     * Draws the serial NOK dialog
     */
    void DrawSerialErrorDialog()
    {
        // Size an position of the box
        Rect dialogRect = new Rect((1600.0f - 540.0f) / 2.0f, (900.0f - 300.0f) / 2.0f, 540.0f, 300.0f);

        // Draw the box
        GUI.Box(dialogRect, m_textManager.GetText("ID_ERROR"), m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // The Label
                GUI.Label(new Rect(20, 50, 500, 120), m_strSerialError);

                // OK-Button
                if (GUI.Button(new Rect(210, 240, 120, 40), m_textManager.GetText("ID_OK")))
                {
                    PlaySfx(sfxButton);
                    // Goes back to the entry dialog with all four blocks still filled in, so the
                    // player can correct the serial rather than retype it.
                    m_state = State.EnterSerial;
                }
            }
            // End the group
            GUI.EndGroup();
        }
    }

    /**
     * Draws the dialog to enter the serial number
     */
    private void DrawEnterSerialDialog()
    {
        // Dialog
        float dialogWidth = 620f;
        float dialogHeight = 440f;
        // Centres the 620 by 440 dialog on the canvas: x = (1600 - 620) / 2 = 490 and y = (900 -
        // 440) / 2 = 230.
        Rect dialogRect = new Rect((1600.0f - dialogWidth) / 2.0f, (900.0f - dialogHeight) / 2.0f, dialogWidth, dialogHeight);

        // Draw the box
        GUI.Box(dialogRect, m_textManager.GetText("ID_ENTER_SERIAL_01"), m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // Text
                GUI.Label(new Rect(20, 60, dialogWidth - 40, 60), m_textManager.GetText("ID_ENTER_SERIAL_02"));

                // Hyphens
                GUI.Label(new Rect(160, 130, 20, 35), "-", m_guiStyleSerialHyphen);
                // The hyphens fill the 20-pixel gaps between the 120-pixel fields; e.g. the first
                // field spans x 40 to 160 and its hyphen x 160 to 180.
                GUI.Label(new Rect(300, 130, 20, 35), "-", m_guiStyleSerialHyphen);
                GUI.Label(new Rect(440, 130, 20, 35), "-", m_guiStyleSerialHyphen);

                // Inputfields
                m_strSerialBlock1 = GUI.TextField(new Rect(40, 130, 120, 35), m_strSerialBlock1, 4, m_guiStyleSerialTextFieldLarge).ToUpper();
                m_strSerialBlock2 = GUI.TextField(new Rect(180, 130, 120, 35), m_strSerialBlock2, 4, m_guiStyleSerialTextFieldLarge).ToUpper();
                m_strSerialBlock3 = GUI.TextField(new Rect(320, 130, 120, 35), m_strSerialBlock3, 4, m_guiStyleSerialTextFieldLarge).ToUpper();
                m_strSerialBlock4 = GUI.TextField(new Rect(460, 130, 120, 35), m_strSerialBlock4, 4, m_guiStyleSerialTextFieldLarge).ToUpper();

                // Text
                GUI.Label(new Rect(20, 200, dialogWidth - 40, 120), m_textManager.GetText("ID_ENTER_SERIAL_03"));

                // Do we have a valid serialblock?
                bool serialIsValid = ((m_strSerialBlock1.Length == 4) && (m_strSerialBlock2.Length == 4) && (m_strSerialBlock3.Length == 4) && (m_strSerialBlock4.Length == 4));

                // Quit-Button
                if (GUI.Button(new Rect(20, dialogHeight - 60, 160, 40), m_textManager.GetText("ID_QUIT")))
                {
                    PlaySfx(sfxButton);
                    // Quit fades the dialog and music out through EnterSerialFadeOutQuit and then
                    // ends the application through UserExit.
                    m_state = State.EnterSerialFadeOutQuit;
                }

                // Check-Button
                if (serialIsValid)
                {
                    // The Check button exists only while all four blocks have exactly four
                    // characters; before that a disabled look-alike label is drawn in its place.
                    if (GUI.Button(new Rect(dialogWidth - 180, dialogHeight - 60, 160, 40), m_textManager.GetText("ID_CHECK")))
                    {
                        PlaySfx(sfxButton);
                        // The coroutine overload of RegisterGame does the online check; Update
                        // picks up its answer through GetServerResponse while in
                        // WaitForServerResponse.
                        StartCoroutine(m_serialChecker.RegisterGame(m_strSerialBlock1, m_strSerialBlock2, m_strSerialBlock3, m_strSerialBlock4, m_strMacAddress));
                        m_state = State.WaitForServerResponse;
                    }
                }
                else
                {
                    // Same rectangle as the Check button, so the layout does not shift when the
                    // serial becomes complete.
                    GUI.Label(new Rect(dialogWidth - 180, dialogHeight - 60, 160, 40), m_textManager.GetText("ID_CHECK"), m_styleDisabledButton);
                }

            }
            // End the group
            GUI.EndGroup();
        }

        // Phone button
        if (GUI.Button(new Rect(1540, 840, 50, 50), iconPhone, m_guiStyleButtonPhone))
        {
            PlaySfx(sfxButton);
            // The phone icon sits in the canvas's bottom-right corner, outside the dialog group,
            // and switches to phone activation with the typed blocks kept.
            m_state = State.PhoneActivation;
        }
    }

    /**
     * Draws the dialog for phone serial activation
     */
    private void DrawPhoneActivationDialog()
    {
        // Dialog
        float dialogWidth = 620f;
        float dialogHeight = 440f;
        // Same centred 620 by 440 layout as the internet dialog, so switching between the two
        // keeps the fields in place.
        Rect dialogRect = new Rect((1600.0f - dialogWidth) / 2.0f, (900.0f - dialogHeight) / 2.0f, dialogWidth, dialogHeight);

        // Draw the box
        GUI.Box(dialogRect, m_textManager.GetText("ID_PHONE_ACTIVATION_01"), m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // Text
                GUI.Label(new Rect(20, 60, dialogWidth - 40, 90), m_textManager.GetText("ID_PHONE_ACTIVATION_02"));

                // Hyphens
                GUI.Label(new Rect(160, 130, 20, 35), "-", m_guiStyleSerialHyphen);
                GUI.Label(new Rect(300, 130, 20, 35), "-", m_guiStyleSerialHyphen);
                GUI.Label(new Rect(440, 130, 20, 35), "-", m_guiStyleSerialHyphen);

                // Inputfields
                m_strSerialBlock1 = GUI.TextField(new Rect(40, 130, 120, 35), m_strSerialBlock1, 4, m_guiStyleSerialTextFieldLarge).ToUpper();
                m_strSerialBlock2 = GUI.TextField(new Rect(180, 130, 120, 35), m_strSerialBlock2, 4, m_guiStyleSerialTextFieldLarge).ToUpper();
                m_strSerialBlock3 = GUI.TextField(new Rect(320, 130, 120, 35), m_strSerialBlock3, 4, m_guiStyleSerialTextFieldLarge).ToUpper();
                // The four block fields are the same fields as in the internet dialog and share
                // the same four strings.
                m_strSerialBlock4 = GUI.TextField(new Rect(460, 130, 120, 35), m_strSerialBlock4, 4, m_guiStyleSerialTextFieldLarge).ToUpper();

                // Text
                GUI.Label(new Rect(20, 190, dialogWidth - 40, 40), m_textManager.GetText("ID_ACTIVATION_CODE") + " " + m_strMacAddress, m_styleLabelLargeMiddleCenter);

                // Additional field for serial hash
                m_strSerialHash = GUI.TextField(new Rect(40, 260, dialogWidth - 80, 35), m_strSerialHash, m_guiStyleSerialTextField).ToUpper();

                // Do we have a valid serialblock?
                bool dataIsValid = ((m_strSerialBlock1.Length == 4) && (m_strSerialBlock2.Length == 4) && (m_strSerialBlock3.Length == 4) && (m_strSerialBlock4.Length == 4) && (m_strSerialHash.Length > 0));

                // Quit-Button
                if (GUI.Button(new Rect(20, dialogHeight - 60, 160, 40), m_textManager.GetText("ID_BACK")))
                {
                    // Back returns to the internet dialog with the blocks and hash still filled
                    // in.
                    PlaySfx(sfxButton);
                    m_state = State.EnterSerial;
                }

                // Check-Button
                if (dataIsValid)
                {
                    // OK is enabled only when all four blocks have four characters and the hash
                    // field is not empty; the hash field has no length limit.
                    if (GUI.Button(new Rect(dialogWidth - 180, dialogHeight - 60, 160, 40), m_textManager.GetText("ID_OK")))
                    {
                        // Register serial
                        PlaySfx(sfxButton);
                        // This overload returns a bool directly, so the next state is chosen in
                        // the same frame as the click, unlike the coroutine overload used by the
                        // internet dialog.
                        if (m_serialChecker.RegisterGame(m_strSerialBlock1, m_strSerialBlock2, m_strSerialBlock3, m_strSerialBlock4, m_strMacAddress, m_strSerialHash))
                        {
                            m_state = State.SerialOK;
                        }
                        else
                        {
                            m_state = State.PhoneActivationError;
                        }
                    }
                }
                else
                {
                    GUI.Label(new Rect(dialogWidth - 180, dialogHeight - 60, 160, 40), m_textManager.GetText("ID_OK"), m_styleDisabledButton);
                }

            }
            // End the group
            GUI.EndGroup();
        }

        // Internet button
        if (GUI.Button(new Rect(1540, 840, 50, 50), iconInternet, m_guiStyleButtonPhone))
        {
            PlaySfx(sfxButton);
            // The internet icon in the same corner switches back to the online entry dialog.
            m_state = State.EnterSerial;
        }
    }

    /**
     * Draws the dialog for phone serial activation error-messages
     */
    void DrawPhoneActivationErrorDialog()
    {
        // Size an position of the box
        Rect dialogRect = new Rect((1600.0f - 540.0f) / 2.0f, (900.0f - 300.0f) / 2.0f, 540.0f, 300.0f);

        // Draw the box
        GUI.Box(dialogRect, m_textManager.GetText("ID_ERROR"), m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // The Label
                GUI.Label(new Rect(20, 50, 500, 120), m_textManager.GetText("ID_PHONE_ACTIVATION_ERROR"));

                // OK-Button
                if (GUI.Button(new Rect(210, 240, 120, 40), m_textManager.GetText("ID_OK")))
                {
                    PlaySfx(sfxButton);
                    // OK returns to the phone dialog with the typed values kept for correction.
                    m_state = State.PhoneActivation;
                }
            }
            // End the group
            GUI.EndGroup();
        }
    }

    /**
     * Draws the wait for server response box
     */
    private void DrawWaitForServerResponseBox()
    {
        // A 400 by 150 box centred at x 600 and y 375, with no title, holding only the waiting
        // message.
        Rect dialogRect = new Rect((1600.0f - 400.0f) / 2.0f, (900.0f - 150.0f) / 2.0f, 400.0f, 150.0f);

        // Draw the box
        GUI.Box(dialogRect, string.Empty, m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // The Label
                GUI.Label(new Rect(20, 20, 360, 110), m_textManager.GetText("ID_SERIAL_WAIT_FOR_SERVER_RESPONSE"), m_styleLabelMiddleCenter);
            }
            // End the group
            GUI.EndGroup();
        }
    }

    /**
     * Draws promotion and degradation dialog
     */
    private void DrawNewRankDialog()
    {
        // Size an position of the box
        float dialogWidth = 680f;
        float dialogHeight = 360f;
        Rect dialogRect = new Rect((1600.0f - dialogWidth) / 2.0f, (900.0f - dialogHeight) / 2.0f, dialogWidth, dialogHeight);
        // The text area leaves 60 pixels on top for the title and 80 below for the button, so its
        // height is 360 - 140 = 220.
        Rect textRect = new Rect(20, 60, dialogWidth - 40, dialogHeight - 140);

        // Output strings
        String headline = string.Empty;
        String text = string.Empty;

        // Promotion or degradation?
        if (m_hasBeenPromoted)
        {
            // m_rank has already been changed by CalcScore, so a promotion to index 1 shows the
            // RANK_02 text and a degradation to index 0 shows RANK_01; the text IDs run one above
            // the index, and the cases cover every index a promotion (1 to 7) or degradation (0 to
            // 6) can produce.
            headline = m_textManager.GetText("ID_ADVANCEMENT");

            switch (m_rank)
            {
                case 1:
                    text = m_textManager.GetText("ID_ADVANCEMENT_RANK_02");
                    break;

                case 2:
                    text = m_textManager.GetText("ID_ADVANCEMENT_RANK_03");
                    break;

                case 3:
                    text = m_textManager.GetText("ID_ADVANCEMENT_RANK_04");
                    break;

                case 4:
                    text = m_textManager.GetText("ID_ADVANCEMENT_RANK_05");
                    break;

                case 5:
                    text = m_textManager.GetText("ID_ADVANCEMENT_RANK_06");
                    break;

                case 6:
                    text = m_textManager.GetText("ID_ADVANCEMENT_RANK_07");
                    break;

                case 7:
                    text = m_textManager.GetText("ID_ADVANCEMENT_RANK_08");
                    break;
            }
        }
        else
        {
            // Any case without a match leaves the text empty, so only the headline and the button
            // show.
            headline = m_textManager.GetText("ID_DEGRADATION");

            switch (m_rank)
            {
                case 0:
                    text = m_textManager.GetText("ID_DEGRADATION_RANK_01");
                    break;

                case 1:
                    text = m_textManager.GetText("ID_DEGRADATION_RANK_02");
                    break;

                case 2:
                    text = m_textManager.GetText("ID_DEGRADATION_RANK_03");
                    break;

                case 3:
                    text = m_textManager.GetText("ID_DEGRADATION_RANK_04");
                    break;

                case 4:
                    text = m_textManager.GetText("ID_DEGRADATION_RANK_05");
                    break;

                case 5:
                    text = m_textManager.GetText("ID_DEGRADATION_RANK_06");
                    break;

                case 6:
                    text = m_textManager.GetText("ID_DEGRADATION_RANK_07");
                    break;
            }
        }

        // Draw the box
        GUI.Box(dialogRect, headline, m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // The Label
                GUI.Label(textRect, text);

                // Return-Button
                if (GUI.Button(new Rect((dialogWidth - 140) / 2, dialogHeight - 60, 140, 40), m_textManager.GetText("ID_CONTINUE")))
                {
                    // Continue fades straight into the next level load, the only way out of this
                    // dialog.
                    PlaySfx(sfxButton);

                    // Lets see what we got now...
                    m_state = State.FadeOutGameContinuedNewRank;
                }
            }
            // End the group
            GUI.EndGroup();
        }
    }

    /**
     * Draws the day results dialog
     */
    private void DrawDayResultsDialog()
    {
        // Size an position of the box
        Rect dialogRect = new Rect(320, 50, 960, 800);

        // Output strings
        string headline = string.Empty;
        string text = string.Empty;

        // Headline
        if (GameGlobals.ingameExitCondition == GameGlobals.INGAME_EXIT_CONDITION.DAY_END_FAIL)
        {
            // The headline picks failure, tutorial or normal text from the exit condition the
            // level left in GameGlobals.
            headline = m_textManager.GetText("ID_DAY_END_HEADER_FAILURE");
        }
        else if (GameGlobals.ingameExitCondition == GameGlobals.INGAME_EXIT_CONDITION.TUTORIAL_END)
        {
            headline = m_textManager.GetText("ID_DAY_END_HEADER_TUTORIAL");
        }
        else
        {
            headline = m_textManager.GetText("ID_DAY_END_HEADER_NORMAL");
        }

        // Draw the box
        GUI.Box(dialogRect, headline, m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // Next Y-Position of text
                float scorePosY = 60.0f;

                // Draw score list
                if (GameGlobals.ingameExitCondition != GameGlobals.INGAME_EXIT_CONDITION.TUTORIAL_END)
                {
                    // Days played
                    GUI.Label(new Rect(20, scorePosY, 350, 30), m_textManager.GetText("ID_DAYS_PLAYED") + ":", m_styleLabelMiddleLeft);
                    // Each row is 30 pixels tall: captions span x 20 to 370, a 20-pixel column at
                    // 370 holds the minus sign of deductions, and values start at 390. scorePosY
                    // grows only for rows actually drawn, so optional rows close up.
                    GUI.Label(new Rect(390, scorePosY, 550, 30), m_daysPlayed.ToString(), m_styleLabelMiddleLeft);
                    scorePosY += 30;

                    // Days without accident
                    GUI.Label(new Rect(20, scorePosY, 350, 30), m_textManager.GetText("ID_DAYS_WITHOUT_ACCIDENT") + ":", m_styleLabelMiddleLeft);
                    GUI.Label(new Rect(390, scorePosY, 550, 30), m_daysWithoutAccident.ToString(), m_styleLabelMiddleLeft);
                    scorePosY += 30;

                    // Rank
                    GUI.Label(new Rect(20, scorePosY, 350, 30), m_textManager.GetText("ID_AKTUELLER_RANG") + ":", m_styleLabelMiddleLeft);
                    // Shows s_rankLastDay, the rank handed to the level when it was loaded, not
                    // the m_rank that CalcScore has just recalculated.
                    GUI.Label(new Rect(390, scorePosY, 550, 30), GetRankAsString(s_rankLastDay), m_styleLabelMiddleLeft);
                    scorePosY += 30;

                    // Score
                    GUI.Label(new Rect(20, scorePosY, 350, 30), m_textManager.GetText("ID_PUNKTE_ALT") + ":", m_styleLabelMiddleLeft);
                    // s_pointsLastDay is the point balance before this day, the base that
                    // CalcScore subtracted to get points earned.
                    GUI.Label(new Rect(390, scorePosY, 550, 30), s_pointsLastDay.ToString(), m_styleLabelMiddleLeft);
                    scorePosY += 30;

                    // Earned score
                    GUI.Label(new Rect(20, scorePosY, 350, 30), m_textManager.GetText("ID_PUNKTE_DURCH_EINSAETZE") + ":", m_styleLabelMiddleLeft);
                    // Zero points earned shows in red and any positive amount in green.
                    if (m_pointsEarned == 0)
                    {
                        GUI.Label(new Rect(390, scorePosY, 550, 30), m_pointsEarned.ToString(), m_styleLabelMiddleLeftRed);
                    }
                    else
                    {
                        GUI.Label(new Rect(390, scorePosY, 550, 30), m_pointsEarned.ToString(), m_styleLabelMiddleLeftGreen);
                    }
                    scorePosY += 30;

                    // Bonuspunkte fuer richtige Instandsetzung
                    if (GameGlobals.richtigeInstandsetzung == true)
                    {
                        // The bonus row appears under the same condition CalcScore used to add the
                        // bonus.
                        GUI.Label(new Rect(20, scorePosY, 350, 30), m_textManager.GetText("ID_BONUSPUNKTE_RICHTIGE_INSTANDSETZUNG") + ":", m_styleLabelMiddleLeft);
                        GUI.Label(new Rect(390, scorePosY, 550, 30), m_bonuspunkteRichtigeInstandsetzung.ToString(), m_styleLabelMiddleLeftGreen);
                        scorePosY += 30;
                    }

                    // Punktabzug fuer nicht erledigten Auftrag - Einsatz fehlgeschlagen
                    if (GameGlobals.ingameExitCondition == GameGlobals.INGAME_EXIT_CONDITION.DAY_END_FAIL)
                    {
                        // Each deduction row uses the same condition CalcScore used when
                        // subtracting that deduction, with a red minus in the sign column.
                        GUI.Label(new Rect(20, scorePosY, 350, 30), m_textManager.GetText("ID_PUNKTABZUG_EINSATZ_FEHLGESCHLAGEN") + ":", m_styleLabelMiddleLeft);
                        GUI.Label(new Rect(370, scorePosY, 20, 30), "-", m_styleLabelMiddleCenterRed);
                        GUI.Label(new Rect(390, scorePosY, 550, 30), m_punktabzugEinsatzFehlgeschlagen.ToString(), m_styleLabelMiddleLeftRed);
                        scorePosY += 30;
                    }

                    // Punkteabzug fuer unnoetige Instandsetzung
                    if (GameGlobals.unnoetigeInstandsetzung == true)
                    {
                        GUI.Label(new Rect(20, scorePosY, 350, 30), m_textManager.GetText("ID_PUNKTABZUG_UNNOETIGE_INSTANDSETZUNG") + ":", m_styleLabelMiddleLeft);
                        GUI.Label(new Rect(370, scorePosY, 20, 30), "-", m_styleLabelMiddleCenterRed);
                        GUI.Label(new Rect(390, scorePosY, 550, 30), m_punktabzugUnnoetigeInstandsetzung.ToString(), m_styleLabelMiddleLeftRed);
                        scorePosY += 30;
                    }

                    // Punktabzug einsaetze mit fehlerhafter beleuchtung
                    if (GameGlobals.einsaetzeMitFehlerhafterBeleuchtung > 0)
                    {
                        GUI.Label(new Rect(20, scorePosY, 350, 30), m_textManager.GetText("ID_PUNKTABZUG_FEHLERHAFTE_BELEUCHTUNG") + ":", m_styleLabelMiddleLeft);
                        GUI.Label(new Rect(370, scorePosY, 20, 30), "-", m_styleLabelMiddleCenterRed);
                        GUI.Label(new Rect(390, scorePosY, 550, 30), m_punktabzugFehlerhafteBeleuchtung.ToString(), m_styleLabelMiddleLeftRed);
                        scorePosY += 30;
                    }

                    // Punktabzug unvollstaendige Zaunkontrolle
                    if (GameGlobals.zaunkontrolleOK == false)
                    {
                        GUI.Label(new Rect(20, scorePosY, 350, 30), m_textManager.GetText("ID_PUNKTABZUG_ZAUNKONTROLLE_UNVOLLSTAENDIG") + ":", m_styleLabelMiddleLeft);
                        GUI.Label(new Rect(370, scorePosY, 20, 30), "-", m_styleLabelMiddleCenterRed);
                        GUI.Label(new Rect(390, scorePosY, 550, 30), m_punktabzugZaunkontrolleUnvollstaendig.ToString(), m_styleLabelMiddleLeftRed);
                        scorePosY += 30;
                    }

                    // Punktabzug Wegerecht Verstoss
                    if ((GameGlobals.wegrechtVerstoss_01 == true) || (GameGlobals.wegrechtVerstoss_02 == true) || (GameGlobals.wegrechtVerstoss_03 == true))
                    {
                        GUI.Label(new Rect(20, scorePosY, 350, 30), m_textManager.GetText("ID_PUNKTABZUG_WEGERECHT_VERSTOSS") + ":", m_styleLabelMiddleLeft);
                        GUI.Label(new Rect(370, scorePosY, 20, 30), "-", m_styleLabelMiddleCenterRed);
                        GUI.Label(new Rect(390, scorePosY, 550, 30), m_punktabzugWegerechtVerstoss.ToString(), m_styleLabelMiddleLeftRed);
                        scorePosY += 30;
                    }

                    // New score
                    GUI.Label(new Rect(20, scorePosY, 350, 30), m_textManager.GetText("ID_PUNKTE_NEU") + ":", m_styleLabelMiddleLeftBold);
                    // The bold new score is m_pointsTotal, the balance after deductions and bonus,
                    // floored at zero.
                    GUI.Label(new Rect(390, scorePosY, 550, 30), m_pointsTotal.ToString(), m_styleLabelMiddleLeftBold);
                    // With no optional rows there are six rows, so the explanation starts at 60 +
                    // 6 × 30 + 20 = 260; at tutorial end the list is skipped and it starts at 60 +
                    // 20 = 80.
                    scorePosY += 30;
                }

                // Space some pixels between lists and texts
                scorePosY += 20;

                // Draw text
                switch (GameGlobals.ingameExitCondition)
                {
                    // The explanation text starts with the message for the exit condition; other
                    // conditions leave it empty for the notes below.
                    case GameGlobals.INGAME_EXIT_CONDITION.TUTORIAL_END:
                        text = m_textManager.GetText("ID_DAY_END_TUTORIAL");
                        break;

                    case GameGlobals.INGAME_EXIT_CONDITION.DAY_END_NORMAL:
                        text = m_textManager.GetText("ID_DAY_END_NORMAL");
                        break;

                    case GameGlobals.INGAME_EXIT_CONDITION.DAY_END_FAIL:
                        // The first set failure flag in this chain picks the message and the later
                        // flags are not looked at.
                        if (GameGlobals.missionFailCarCrash)
                        {
                            text = m_textManager.GetText("ID_DAY_END_FAIL_CAR_CRASH");
                        }
                        else if (GameGlobals.missionFailTankLeer)
                        {
                            text = m_textManager.GetText("ID_DAY_END_FAIL_TANK_LEER");
                        }
                        else if (GameGlobals.missionFailZeitlimit)
                        {
                            text = m_textManager.GetText("ID_DAY_END_FAIL_ZEIT_LIMIT");
                        }
                        else if (GameGlobals.missionFailPlayerDamage)
                        {
                            text = m_textManager.GetText("ID_DAY_END_FAIL_PLAYER_DAMAGE_FIRE");
                        }
                        else if (GameGlobals.missionFailPlayerDamagePoison)
                        {
                            text = m_textManager.GetText("ID_DAY_END_FAIL_PLAYER_DAMAGE_POISON");
                        }
                        else if (GameGlobals.missionFailPlayerDamageRadioactive)
                        {
                            text = m_textManager.GetText("ID_DAY_END_FAIL_PLAYER_DAMAGE_RADIOACTIVITY");
                        }
                        else if (GameGlobals.missionFailFireOutOfControl)
                        {
                            text = m_textManager.GetText("ID_DAY_END_FAIL_FIRE_OUT_OF_CONTROL");
                        }
                        else if (GameGlobals.missionFailCarDamageFire)
                        {
                            text = m_textManager.GetText("ID_DAY_END_FAIL_CAR_DAMAGE_FIRE");
                        }
                        else if (GameGlobals.missionFailCarCrashAirplane)
                        {
                            text = m_textManager.GetText("ID_DAY_END_FAIL_CAR_CRASH_AIRPLANE");
                        }
                        else if (GameGlobals.missionFailBMA)
                        {
                            text = m_textManager.GetText("ID_DAY_END_FAIL_BMA");
                        }
                        break;
                }

                // Draw text
                if (GameGlobals.ingameExitCondition != GameGlobals.INGAME_EXIT_CONDITION.TUTORIAL_END)
                {
                    // Ankuendigung Punktabzug wegen Verstoss gegen Wegerecht
                    if (GameGlobals.wegrechtVerstoss_01 == true)
                    {
                        // A blank line is inserted only when text already exists, so the first
                        // paragraph never starts with empty lines.
                        if (text.Length > 0)
                            text += "\n\n";

                        // The three right-of-way notes form an else-if chain, so at most one of
                        // them is added, with 01 taking precedence over 02 and 02 over 03.
                        text += m_textManager.GetText("ID_DAY_END_WEGRECHT_01");
                    }

                    // Ankuendigung Hinweis (kein Punktabzug) wegen Verstoss gegen Wegerecht
                    else if (GameGlobals.wegrechtVerstoss_02 == true)
                    {
                        if (text.Length > 0)
                            text += "\n\n";

                        text += m_textManager.GetText("ID_DAY_END_WEGRECHT_02");
                    }

                    // Ankuendigung Hinweis (kein Punktabzug) wegen unvollstaendigem Steigen beim Einsteigen
                    else if (GameGlobals.wegrechtVerstoss_03 == true)
                    {
                        if (text.Length > 0)
                            text += "\n\n";

                        text += m_textManager.GetText("ID_DAY_END_WEGRECHT_03");
                    }

                    // Ankuendigung Punktabzug wegen unnoetiger Instandsetzung
                    if (GameGlobals.unnoetigeInstandsetzung == true)
                    {
                        if (text.Length > 0)
                            text += "\n\n";

                        // The note on unnecessary repairs goes with the deduction row of the same
                        // condition.
                        text += m_textManager.GetText("ID_DAY_END_INSTANDSETZUNG_FEHLER");
                    }

                    // Hinweis: Punktabzug wegen zu Beginn fehlerhafter Suchscheinwerfersteuerung
                    if (GameGlobals.einsaetzeMitFehlerhafterBeleuchtung > 0)
                    {
                        String temp = m_textManager.GetText("ID_DAY_END_BELEUCHTUNG_FEHLER");
                        // The [#EINSAETZE] placeholder in the localized text is replaced with the
                        // count of affected missions, e.g. a count of 2 puts 2 in its place.
                        temp = temp.Replace("[#EINSAETZE]", GameGlobals.einsaetzeMitFehlerhafterBeleuchtung.ToString());

                        if (text.Length > 0)
                            text += "\n\n";

                        text += temp;
                    }

                    // The fence-check note appears when zaunkontrolleOK is false, the same
                    // condition as its deduction row.
                    if (GameGlobals.zaunkontrolleOK == false)
                    {
                        if (text.Length > 0)
                            text += "\n\n";

                        text += m_textManager.GetText("ID_DAY_END_ZAUNKONTROLLE_FAIL");
                    }

                    // Richtige Instandsetzung
                    if (GameGlobals.richtigeInstandsetzung == true)
                    {
                        if (text.Length > 0)
                            text += "\n\n";

                        // The note on correct repairs goes with the bonus row of the same
                        // condition.
                        text += m_textManager.GetText("ID_DAY_END_INSTANDSETZUNG_OK");
                    }

                    // Anzahl benoetigter Punkte bis zum naechsten Aufstieg
                    if (m_pointsRequired > 0)
                    {
                        String temp = m_textManager.GetText("ID_PUNKTE_BENOETIGT");
                        // The [#POINTS] placeholder is replaced with the points still needed for
                        // the next rank, which is only positive on a day without a rank change
                        // below rank 7.
                        temp = temp.Replace("[#POINTS]", m_pointsRequired.ToString());

                        if (text.Length > 0)
                            text += "\n\n";

                        text += temp;
                    }
                }

                // The text
                GUI.Label(new Rect(20, scorePosY, 920, 420), text, m_guiStyleTextSmall);

                // Quit-Button
                if (GUI.Button(new Rect(20, 740, 140, 40), m_textManager.GetText("ID_QUIT")))
                {
                    PlaySfx(sfxButton);
                    // Quit goes to the main menu without a fade; the day's results were already
                    // autosaved in Start.
                    m_state = State.MainMenu;
                }

                // Continue-Button
                if (GUI.Button(new Rect(410, 740, 140, 40), m_textManager.GetText("ID_CONTINUE")))
                {
                    PlaySfx(sfxButton);

                    // Show the demo-screen?
                    if (GameGlobals.ingameExitCondition != GameGlobals.INGAME_EXIT_CONDITION.TUTORIAL_END)
                    {
                        // After a normal or failed day, Continue shows the demo screen, whose
                        // Close goes back to the main menu; only the tutorial's results lead
                        // straight into the next level load.
                        m_state = State.DemoScreen;
                    }

                    // Just lets go...
                    else
                    {
                        m_state = State.FadeOutGameContinued;
                    }
                }

                // Save-Button
                if (GUI.Button(new Rect(800, 740, 140, 40), m_textManager.GetText("ID_SAVE")))
                {
                    // GetFileList runs before the save dialog opens, which also resets the
                    // selection to -2 and the scroll position to the top.
                    PlaySfx(sfxButton);

                    // Get a list of all savegames
                    GetFileList();

                    // Invoke savegame dialog
                    m_state = State.SaveGameMain;
                }
            }
            // End the group
            GUI.EndGroup();
        }
    }

    /**
     * Draws the main menu dialog
     */
    private void DrawMainMenu()
    {
        // Size an position of the box
        Rect dialogRect = new Rect(640, 285, 320, 330);

        // Draw the box
        GUI.Box(dialogRect, string.Empty, m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // New Game-Button
                if (GUI.Button(new Rect(20, 20, dialogRect.width - 40, 50), m_textManager.GetText("ID_NEW_GAME"), m_styleLargeButton))
                {
                    PlaySfx(sfxButton);
                    // A new game resets rank, points and both day counters before the tutorial
                    // question.
                    m_rank = 0;
                    m_points = 0;
                    m_daysPlayed = 0;
                    m_daysWithoutAccident = 0;
                    m_state = State.NewGameSkipTutorial;
                }

                // Load Game-Button
                GUI.Label(new Rect(20, 80, dialogRect.width - 40, 50), m_textManager.GetText("ID_LOAD_GAME"), m_styleDisabledButton);

                // Options-Button
                if (GUI.Button(new Rect(20, 140, dialogRect.width - 40, 50), m_textManager.GetText("ID_OPTIONS"), m_styleLargeButton))
                {
                    // Every value the Options dialog can change is recorded before the state
                    // switch, so Cancel can put all of them back.
                    PlaySfx(sfxButton);

                    // Store old settings in case the user clicks on "cancel"
                    m_oldSfxVolume = m_settings.GetSfxVolume();
                    m_oldMusicVolume = m_settings.GetMusicVolume();
                    m_oldMasterVolume = m_settings.GetMasterVolume();
                    m_oldMouseSensitivity = m_settings.GetMouseSensitivity();
                    m_oldMouseAxisInverted = m_settings.GetMouseAxisInverted();
                    m_oldResolution = m_settings.GetVideoMode();
                    m_oldQualityLevel = m_settings.GetQualityLevel();
                    m_oldObjectDetail = m_settings.GetObjectDetail();
                    m_oldRealtimeReflections = m_settings.GetRealtimeReflections();
                    m_oldShadowQuality = m_settings.GetShadowQuality();
                    m_oldSSAO = m_settings.GetSSAOEnabled();
                    m_oldAntialiasing = m_settings.GetAntialiasingEnabled();
                    m_oldHDR = m_settings.GetHDREnabled();
                    m_oldLengthOfDay = m_settings.GetLengthOfDay();

                    // Change state to options
                    m_state = State.Options;
                }

                // Credits-Button
                if (GUI.Button(new Rect(20, 200, dialogRect.width - 40, 50), m_textManager.GetText("ID_CREDITS"), m_styleLargeButton))
                {
                    PlaySfx(sfxButton);
                    // Credits open without a fade and return to the main menu with Back.
                    m_state = State.Credits;
                }

                // Quit-Button
                if (GUI.Button(new Rect(20, 260, dialogRect.width - 40, 50), m_textManager.GetText("ID_QUIT"), m_styleLargeButton))
                {
                    PlaySfx(sfxButton);
                    // Quit fades out the menu and the music before UserExit ends the application.
                    m_state = State.FadeOutGameQuit;
                }
            }
            // End the group
            GUI.EndGroup();

            // Display game version
            GUI.Label(new Rect(10, 860, 300, 30), GAME_VERSION);
        }
    }

    /**
     * Draws the new game tutorial skip dialog
     */
    private void DrawNewGameTutorialDialog()
    {
        // Size an position of the box
        Rect dialogRect = new Rect(560, 330, 480, 240);

        // Draw the box
        GUI.Box(dialogRect, m_textManager.GetText("ID_NEW_GAME"), m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // Question
                GUI.Label(new Rect(20, 50, 440, 120), m_textManager.GetText("ID_CONFIRM_TUTORIAL"));

                // No
                if (GUI.Button(new Rect(20, 180, 120, 40), m_textManager.GetText("ID_NO")))
                {
                    PlaySfx(sfxButton);
                    // Answering No to the tutorial question sets skipTutorial; both answers mark a
                    // new game and copy settings and game data into GameGlobals before the fade,
                    // so GameGlobals holds them before the level load starts.
                    m_skipTutorial = true;
                    m_newGameStarted = true;
                    PassDataToGameGlobals();
                    m_state = State.FadeOutGameStarted;
                }

                // Yes
                if (GUI.Button(new Rect(340, 180, 120, 40), m_textManager.GetText("ID_YES")))
                {
                    PlaySfx(sfxButton);
                    m_skipTutorial = false;
                    m_newGameStarted = true;
                    PassDataToGameGlobals();
                    m_state = State.FadeOutGameStarted;
                }
            }
            // End the group
            GUI.EndGroup();
        }
    }

    /**
     * Draws loading dialog
     */
    private void DrawLoadGameMainDialog()
    {
        // Size an position of the box
        Rect dialogRect = new Rect(320, 90, 960, 720);

        // Draw the box
        GUI.Box(dialogRect, m_textManager.GetText("ID_LOAD_GAME"), m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // The newly clicked file index
                int newSelection     = -1;

                // Length of the scroll list
                int cnt = 0;

                // Copy array
                if (m_savegameFileList != null)
                {
                    // cnt stays 0 when no file list has been fetched, which skips the scroll view
                    // entirely.
                    cnt = m_savegameFileList.Length;
                }

                // Modal box
                Rect modalRect = new Rect(20, 50, 920, 530);
                GUI.Box(modalRect, string.Empty);
                {
                    // Start the group for all elements in the modal
                    GUI.BeginGroup(modalRect);
                    {
                        // Length
                        if (cnt > 0)
                        {
                            // The Scrolllist rect
                            Rect scrollListRect = new Rect(10, 10, modalRect.width - 20, modalRect.height - 20);

                            // The scrollview's internal coordinate system (bottommost of 20 Pixel are left for (scrollview)scrollbar)
                            Rect viewRect = new Rect(0, 0, (scrollListRect.width) - 30, Mathf.Max(cnt * 50 - 10, 0));

                            // Draw noscroll-view
                            m_savegameScrollPos = GUI.BeginScrollView(scrollListRect, m_savegameScrollPos, viewRect);
                            {
                                // Draw elements
                                for (int i = 0; i < m_savegameFileList.Length; i++)
                                {
                                    // Highlight current selected
                                    if (i == m_savegameFileIndex)
                                    {
                                        // Rows are 40 pixels tall on a 50-pixel pitch, and the
                                        // content height cnt × 50 - 10 drops the gap after the
                                        // last row, e.g. 3 files give 140 pixels; the content is
                                        // 30 pixels narrower than the list to leave room for the
                                        // scrollbar.
                                        GUI.Label(new Rect(0, (i * 50), viewRect.width, 40), m_savegameFileList[i].Name, m_styleFileListLabel);
                                    }
                                    else
                                    {
                                        if (GUI.Button(new Rect(0, (i * 50), viewRect.width, 40), m_savegameFileList[i].Name, m_styleFileListButton))
                                        {
                                            PlaySfx(sfxButton);
                                            // A click is only recorded here and applied after the
                                            // scroll view and groups have closed.
                                            newSelection = i;
                                        }
                                    }
                                }
                            }
                            // End noscroll-view
                            GUI.EndScrollView();
                        }
                    }
                    // End group
                    GUI.EndGroup();
                }

                // Leaving the group for all modal-elements reused derived values
                if (newSelection >= 0) m_savegameFileIndex = newSelection;
                // An index below zero gives an empty filename; otherwise the full path of the
                // chosen file is kept for loading or deleting.
                if (m_savegameFileIndex >= 0)
                {
                    m_savegameFilename = m_savegameFileList[m_savegameFileIndex].FullName;
                }
                else
                {
                    m_savegameFilename = string.Empty;
                }

                // Show input / current selection
                Rect textFieldRect = new Rect(modalRect.xMin, modalRect.yMax + 10, modalRect.width, 40);
                // The box under the list shows the selected file's name, a prompt when nothing is
                // selected, or a notice when no list has been fetched.
                if (m_savegameFileList != null)
                {
                    if (m_savegameFileIndex >= 0)
                    {
                        GUI.Label(textFieldRect, m_savegameFileList[m_savegameFileIndex].Name, m_styleLabelFieldMiddleLeft);
                    }
                    else
                    {
                        GUI.Label(textFieldRect, m_textManager.GetText("ID_NO_SAVEGAME_SELECTED"), m_styleLabelFieldMiddleLeft);
                    }
                }
                else
                {
                    GUI.Label(textFieldRect, m_textManager.GetText("ID_NO_SAVEGAMES"), m_styleLabelFieldMiddleLeft);
                }

                // Cancel button
                if (GUI.Button(new Rect(20, dialogRect.height - 60, 170, 40), m_textManager.GetText("ID_CANCEL")))
                {
                    PlaySfx(sfxButton);
                    m_state = State.MainMenu;
                }

                // Delete button
                if (m_savegameFileIndex >= 0)
                {
                    // Delete and Load are real buttons only with a file selected; otherwise
                    // disabled look-alike labels fill the same rectangles.
                    if (GUI.Button(new Rect((dialogRect.width - 170) / 2, dialogRect.height - 60, 170, 40), m_textManager.GetText("ID_DELETE")))
                    {
                        PlaySfx(sfxButton);
                        m_state = State.LoadGameConfirmDelete;
                    }

                }
                else
                {
                    GUI.Label(new Rect((dialogRect.width - 170) / 2, dialogRect.height - 60, 170, 40), m_textManager.GetText("ID_DELETE"), m_styleDisabledButton); 
                }

                // Load button
                if (m_savegameFileIndex >= 0)
                {
                    // Load reads the file at once; success leads to the confirmation dialog and
                    // failure to the load error dialog.
                    if (GUI.Button(new Rect(dialogRect.width - 190, dialogRect.height - 60, 170, 40), m_textManager.GetText("ID_LOAD")))
                    {
                        PlaySfx(sfxButton);

                        // Load the currently selected game
                        if (Savegame.Load(m_savegameFilename))
                        {
                            // Game data is copied from Savegame into the fields straight after
                            // loading so the confirmation dialog can show points, rank and days;
                            // GameGlobals is written only when the player confirms.
                            GetDataFromSavegame();
                            m_skipTutorial = true;
                            m_newGameStarted = false;

                            // Invoke confirm load dialog
                            m_state = State.LoadGameConfirmLoad;
                        }

                        // Error handling
                        else
                        {
                            // On failure the fields keep whatever they held before the attempt.
                            m_state = State.LoadGameError;
                        }
                    }
                }
                else
                {
                    GUI.Label(new Rect(dialogRect.width - 190, dialogRect.height - 60, 170, 40), m_textManager.GetText("ID_LOAD"), m_styleDisabledButton);
                }
            }
            // End the group
            GUI.EndGroup();
        }
    }

    /**
     * Draws loading error dialog
     */
    private void DrawLoadGameErrorDialog()
    {
        // Size an position of the box
        Rect dialogRect = new Rect(560, 330, 480, 240);

        // Draw the box
        GUI.Box(dialogRect, m_textManager.GetText("ID_ERROR"), m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // Question
                GUI.Label(new Rect(20, 50, 440, 120), m_textManager.GetText("ID_ERROR_LOAD"));

                // Ok button
                if (GUI.Button(new Rect(180, 180, 120, 40), m_textManager.GetText("ID_CLOSE")))
                {
                    // Closing the error re-reads the file list, which also clears the selection.
                    PlaySfx(sfxButton);

                    // Get new List of savegames
                    GetFileList();

                    // Change dialog
                    m_state = State.LoadGameMain;
                }
            }
            // End the group
            GUI.EndGroup();
        }
    }

    /**
     * Draws loading confirm dialog
     */
    private void DrawLoadGameConfirmDialog()
    {
        // Size an position of the box
        Rect dialogRect = new Rect(460, 280, 680, 340);

        // Draw the box
        GUI.Box(dialogRect, m_textManager.GetText("ID_LOAD_GAME"), m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // Text
                GUI.Label(new Rect(20, 50, dialogRect.width - 40, 30), m_textManager.GetText("ID_CONFIRM_LOAD"));

                // Points
                GUI.Label(new Rect(20, 90, 300, 30), m_textManager.GetText("ID_POINTS") + ":", m_styleLabelMiddleLeft);
                // These values come from the savegame just loaded by GetDataFromSavegame.
                GUI.Label(new Rect(320, 90, 320, 30), m_points.ToString(), m_styleLabelMiddleLeftBold);

                // Rank
                GUI.Label(new Rect(20, 120, 300, 30), m_textManager.GetText("ID_RANK") + ":", m_styleLabelMiddleLeft);
                GUI.Label(new Rect(320, 120, 320, 30), GetRankAsString(m_rank), m_styleLabelMiddleLeftBold);

                // Days played
                GUI.Label(new Rect(20, 150, 300, 30), m_textManager.GetText("ID_DAYS_PLAYED") + ":", m_styleLabelMiddleLeft);
                GUI.Label(new Rect(320, 150, 320, 30), m_daysPlayed.ToString(), m_styleLabelMiddleLeftBold);

                // Days without accident
                GUI.Label(new Rect(20, 180, 300, 30), m_textManager.GetText("ID_DAYS_WITHOUT_ACCIDENT") + ":", m_styleLabelMiddleLeft);
                GUI.Label(new Rect(320, 180, 320, 30), m_daysWithoutAccident.ToString(), m_styleLabelMiddleLeftBold);

                // No button
                if (GUI.Button(new Rect(20, 280, 120, 40), m_textManager.GetText("ID_NO")))
                {
                    // No goes back to the load dialog with a freshly read list; the loaded values
                    // stay in the fields until another load or a new game replaces them.
                    PlaySfx(sfxButton);

                    // Get new List of savegames
                    GetFileList();

                    // Change dialog
                    m_state = State.LoadGameMain;
                }

                // Yes button
                if (GUI.Button(new Rect(540, 280, 120, 40), m_textManager.GetText("ID_YES")))
                {
                    PlaySfx(sfxButton);
                    // Yes copies the loaded data into GameGlobals as a continued game with the
                    // tutorial skipped, then fades out into the level load.
                    m_skipTutorial = true;
                    m_newGameStarted = false;
                    PassDataToGameGlobals();
                    m_state = State.FadeOutGameLoaded;
                }
            }
            // End the group
            GUI.EndGroup();
        }
    }

    /**
     * Draws loading delete confirm dialog
     */
    private void DrawLoadGameConfirmDeleteDialog()
    {
        // Size an position of the box
        Rect dialogRect = new Rect(560, 330, 480, 240);

        // Draw the box
        GUI.Box(dialogRect, m_textManager.GetText("ID_DELETE_GAME"), m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // Question
                GUI.Label(new Rect(20, 50, dialogRect.width - 40, 120), m_textManager.GetText("ID_CONFIRM_DELETE"));

                // No button
                if (GUI.Button(new Rect(20, dialogRect.height - 60, 120, 40), m_textManager.GetText("ID_NO")))
                {
                    PlaySfx(sfxButton);

                    // Get new List of savegames
                    GetFileList();

                    // Change dialog
                    m_state = State.LoadGameMain;
                }

                // Yes button
                if (GUI.Button(new Rect(dialogRect.width - 140, dialogRect.height - 60, 120, 40), m_textManager.GetText("ID_YES")))
                {
                    PlaySfx(sfxButton);
                    // Deletes only when a path is set; the list is then read again and the
                    // selection reset, since the old index no longer matches the files.
                    if (m_savegameFilename != string.Empty)
                    {
                        File.Delete(m_savegameFilename);
                    }

                    // Get new List of savegames
                    GetFileList();

                    // Change dialog
                    m_state = State.LoadGameMain;
                }
            }
            // End the group
            GUI.EndGroup();
        }
    }

    /**
     * Draws save dialog
     */
    private void DrawSaveGameMainDialog()
    {
        // Size an position of the box
        Rect dialogRect = new Rect(320, 90, 960, 720);

        // Draw the box
        GUI.Box(dialogRect, m_textManager.GetText("ID_SAVE_GAME"), m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // Save the current selected file index
                int fileCount        = 0;
                // Clicks change currentSelection, and the stored index is replaced only after the
                // scroll view has closed, so this frame still draws the old highlight.
                int currentSelection = m_savegameFileIndex;

                // Copy array
                if (m_savegameFileList != null)
                {
                    fileCount = m_savegameFileList.Length;
                }

                // Modal box
                Rect modalRect = new Rect(20, 50, 920, 590);
                GUI.Box(modalRect, string.Empty);
                {
                    // Start the group for all elements in the modal
                    GUI.BeginGroup(modalRect);
                    {
                        // The Scrolllist rect
                        Rect scrollListRect = new Rect(10, 10, modalRect.width - 20, modalRect.height - 20);

                        // The scrollview's internal coordinate system (bottommost of 20 Pixel are left for (scrollview)scrollbar)
                        Rect viewRect = new Rect(0, 0, (scrollListRect.width) - 30, Mathf.Max((fileCount + 1) * 50 - 10, 0));

                        // Draw noscroll-view
                        m_savegameScrollPos = GUI.BeginScrollView(scrollListRect, m_savegameScrollPos, viewRect);
                        {
                            // Draw new savegame item 
                            if ((m_savegameFileIndex == -1))
                            {
                                // Row 0 is the new-savegame entry, selected as index -1; files
                                // follow one row lower at y = (i + 1) × 50, and the content height
                                // (fileCount + 1) × 50 - 10 counts this extra row, e.g. 2 files
                                // give 140 pixels.
                                GUI.Label(new Rect( 0, 0, viewRect.width, 40), m_textManager.GetText("ID_NEW_SAVEGAME"), m_styleFileListLabel);
                            }
                            else
                            {
                                if (GUI.Button(new Rect(0, 0, viewRect.width, 40), m_textManager.GetText("ID_NEW_SAVEGAME"), m_styleFileListButton))
                                {
                                    PlaySfx(sfxButton);
                                    currentSelection = -1;
                                }
                            }

                            // Draw elements
                            for (int i = 0; i < fileCount; i++)
                            {
                                // Highlight current selected
                                if (i == m_savegameFileIndex)
                                {
                                    GUI.Label(new Rect( 0, ((i + 1) * 50), viewRect.width, 40), m_savegameFileList[i].Name, m_styleFileListLabel);
                                }
                                else
                                {
                                    if (GUI.Button(new Rect(0, ((i + 1) * 50), viewRect.width, 40), m_savegameFileList[i].Name, m_styleFileListButton))
                                    {
                                        PlaySfx(sfxButton);
                                        currentSelection = i;
                                    }
                                }
                            }
                        }
                        // End noscroll-view
                        GUI.EndScrollView();
                    }
                    // End group
                    GUI.EndGroup();
                }

                // Leaving the group for all modal-elements reused derived values
                m_savegameFileIndex = currentSelection;
                if (m_savegameFileIndex >= 0)
                {
                    // A file selection keeps its full path; the new-savegame row or no selection
                    // gives an empty name, which the filename dialog then starts from.
                    m_savegameFilename = m_savegameFileList[m_savegameFileIndex].FullName;
                }
                else
                {
                    m_savegameFilename = string.Empty;
                }

                // Back button
                if (GUI.Button(new Rect(20, dialogRect.height - 60, 170, 40), m_textManager.GetText("ID_BACK")))
                {
                    PlaySfx(sfxButton);
                    // Back returns to the day results without saving.
                    m_state = State.DayResults;
                }

                // Delete button
                if (m_savegameFileIndex >= 0)
                {
                    // Delete needs a real file selected; the new-savegame row cannot be deleted.
                    if (GUI.Button(new Rect((dialogRect.width - 170) / 2, dialogRect.height - 60, 170, 40), m_textManager.GetText("ID_DELETE")))
                    {
                        PlaySfx(sfxButton);
                        m_state = State.SaveGameConfirmDelete;
                    }
                }
                else
                {
                    GUI.Label(new Rect((dialogRect.width - 170) / 2, dialogRect.height - 60, 170, 40), m_textManager.GetText("ID_DELETE"), m_styleDisabledButton);
                }

                // Save button
                if (m_savegameFileIndex >= -1)
                    {
                    // Save is enabled for -1 or a file and disabled only for -2, the value
                    // GetFileList leaves; a file leads to the overwrite question, the new-savegame
                    // row to the filename dialog.
                    if (GUI.Button(new Rect(dialogRect.width - 190, dialogRect.height - 60, 170, 40), m_textManager.GetText("ID_SAVE")))
                    {
                        PlaySfx(sfxButton);
                        if (m_savegameFileIndex >= 0)
                        {
                            m_state = State.SaveGameConfirmOverwrite;
                        }
                        else
                        {
                            m_state = State.SaveGameEnterFilename;
                        }
                    }
                }
                else
                {
                    GUI.Label(new Rect(dialogRect.width - 190, dialogRect.height - 60, 170, 40), m_textManager.GetText("ID_SAVE"), m_styleDisabledButton); 
                }
            }
            // End the group
            GUI.EndGroup();
        }
    }

    /**
     * Draws save dialog
     */
    private void DrawSaveGameEnterFilenameDialog()
    {
        // Size an position of the box
        Rect dialogRect = new Rect(560, 330, 480, 240);

        // Draw the box
        GUI.Box(dialogRect, m_textManager.GetText("ID_SAVE_GAME"), m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // Question
                GUI.Label(new Rect(20, 50, 440, 30), m_textManager.GetText("ID_ENTER_FILENAME"), m_styleLabelMiddleLeft);

                // Textfield
                GUI.SetNextControlName("savegame_filename_textfield"); 
                // Names are limited to 25 characters; the field starts empty because the save
                // dialog cleared m_savegameFilename when the new-savegame row was chosen.
                m_savegameFilename = GUI.TextField(new Rect(20, 80, dialogRect.width - 40, 40), m_savegameFilename, 25);
                // Focus is requested every frame, so typing goes into the field without a click
                // first.
                GUI.FocusControl("savegame_filename_textfield"); 

                // Cancel button
                if (GUI.Button(new Rect(20, 180, 120, 40), m_textManager.GetText("ID_CANCEL")))
                {
                    PlaySfx(sfxButton);
                    // Cancel re-reads the file list, which also discards the typed name, and
                    // returns to the day results.
                    GetFileList();
                    m_state = State.DayResults;
                }

                // Ok button
                if (m_savegameFilename.Length > 0)
                {
                    // OK turns the typed name into a full path with Savegame.GetFullPath and
                    // checks it against the current list; a match goes to the overwrite question
                    // with that path, otherwise the data is copied into Savegame and written at
                    // once.
                    if (GUI.Button(new Rect(340, 180, 120, 40), m_textManager.GetText("ID_OK")))
                    {
                        PlaySfx(sfxButton);

                        // Get full path of filename
                        m_savegameFilename = Savegame.GetFullPath(m_savegameFilename);

                        // Check if a file with this name already exists
                        if (CheckIfFilenameExists(m_savegameFilename))
                        {
                            // Invoke confirm save dialog to ask for overwrite
                            m_state = State.SaveGameConfirmOverwrite;
                        }
                        else
                        {
                            // Pass data to savegame object
                            PassDataToSavegame();

                            // Save progress
                            if (Savegame.Save(m_savegameFilename))
                            {
                                // Get new List of savegames
                                GetFileList();

                                // Change dialog
                                m_state = State.DayResults;
                            }
                            else
                            {
                                // On failure the error dialog offers to return to the save dialog.
                                m_state = State.SaveGameError;
                            }
                        }
                    }
                }
                else
                {
                    GUI.Label(new Rect(340, 180, 120, 40), m_textManager.GetText("ID_OK"), m_styleDisabledButton); 
                }
            }
            // End the group
            GUI.EndGroup();
        }
    }

    /**
     * Draws confirm overwrite dialog
     */
    private void DrawSaveGameConfirmOverwriteDialog()
    {
        // Size an position of the box
        Rect dialogRect = new Rect(560, 330, 480, 240);

        // Draw the box
        GUI.Box(dialogRect, m_textManager.GetText("ID_SAVE_GAME"), m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // Question
                GUI.Label(new Rect(20, 50, 440, 120), m_textManager.GetText("ID_CONFIRM_OVERWRITE"));

                // No button
                if (GUI.Button(new Rect(20, 180, 120, 40), m_textManager.GetText("ID_NO")))
                {
                    // No returns to the save dialog with a fresh list and no selection.
                    PlaySfx(sfxButton);

                    // Get new List of savegames
                    GetFileList();

                    // Change dialog
                    m_state = State.SaveGameMain;
                }

                // Yes button
                if (GUI.Button(new Rect(340, 180, 120, 40), m_textManager.GetText("ID_YES")))
                {
                    // Yes copies the current fields into Savegame first, so the file gets the data
                    // as it stands now; m_savegameFilename holds either a list entry's full path
                    // or the path built in the filename dialog.
                    PlaySfx(sfxButton);

                    // Pass data to savegame object
                    PassDataToSavegame();

                    // Save progress
                    if (Savegame.Save(m_savegameFilename))
                    {
                        // Change dialog
                        m_state = State.DayResults;
                    }
                    else
                    {
                        // On success the state goes back to the day results; on failure to the
                        // save error dialog.
                        m_state = State.SaveGameError;
                    }
                }
            }
            // End the group
            GUI.EndGroup();
        }
    }

    /**
     * Draws confirm delete dialog
     */
    private void DrawSaveGameConfirmDeleteDialog()
    {
        // Size an position of the box
        Rect dialogRect = new Rect(560, 330, 480, 240);

        // Draw the box
        GUI.Box(dialogRect, m_textManager.GetText("ID_DELETE_GAME"), m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // Question
                GUI.Label(new Rect(20, 50, dialogRect.width - 40, 120), m_textManager.GetText("ID_CONFIRM_DELETE"));

                // No button
                if (GUI.Button(new Rect(20, dialogRect.height - 60, 120, 40), m_textManager.GetText("ID_NO")))
                {
                    // No returns to the save dialog with a fresh list and no selection.
                    PlaySfx(sfxButton);

                    // Get new List of savegames
                    GetFileList();

                    // Change dialog
                    m_state = State.SaveGameMain;
                }

                // Yes button
                if (GUI.Button(new Rect(dialogRect.width - 140, dialogRect.height - 60, 120, 40), m_textManager.GetText("ID_YES")))
                {
                    PlaySfx(sfxButton);
                    // After deleting, the list is re-read and the dialog closes back to the day
                    // results rather than to the save dialog.
                    if (m_savegameFilename != string.Empty)
                    {
                        File.Delete(m_savegameFilename);
                    }

                    // Get new List of savegames
                    GetFileList();

                    // Change dialog
                    m_state = State.DayResults;
                }
            }
            // End the group
            GUI.EndGroup();
        }
    }

    /**
     * Draws save error dialog
     */
    private void DrawSaveGameErrorDialog()
    {
        // Size an position of the box
        Rect dialogRect = new Rect(560, 330, 480, 240);

        // Draw the box
        GUI.Box(dialogRect, m_textManager.GetText("ID_ERROR"), m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // Question
                GUI.Label(new Rect(20, 50, 440, 120), m_textManager.GetText("ID_ERROR_SAVE"));

                // Ok button
                if (GUI.Button(new Rect(180, 180, 120, 40), m_textManager.GetText("ID_CLOSE")))
                {
                    // Closing the error re-reads the file list and reopens the save dialog.
                    PlaySfx(sfxButton);

                    // Get new List of savegames
                    GetFileList();

                    // Change dialog
                    m_state = State.SaveGameMain;
                }
            }
            // End the group
            GUI.EndGroup();
        }
    }
     
    /**
     * Draws the options dialog
     */
    private void DrawOptionsDialog()
    {
        // Save volume settings
        float sfxVolume = m_settings.GetSfxVolume();
        float musicVolume = m_settings.GetMusicVolume();
        // The three volumes are read at the start of each frame and written back after the tab
        // switch whatever tab is open; only the audio sliders change them, so on the other tabs
        // the write-back stores the same values.
        float masterVolume = m_settings.GetMasterVolume();

        // Dialog
        Rect dialogRect = new Rect(320, 90, 960, 720);

        // Draw the box
        GUI.Box(dialogRect, m_textManager.GetText("ID_OPTIONS"), m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // The toolbar
                m_optionsToolbarInt = GUI.Toolbar(new Rect(20, 50, dialogRect.width - 40, 40), m_optionsToolbarInt, m_optionsToolbarStrings, m_styleToggleButton);

                // Handle selection
                switch (m_optionsToolbarInt)
                {
                    // Video
                    case 0:

                        // Choose quality level
                        string selectedQualityLevel = string.Empty;

                        // Choose realtime reflections
                        string selectedRealtimeReflections = string.Empty;

                        // ShadowQuality value
                        string selectedShadowQuality = string.Empty;

                        // Choose ObjectDetail
                        string selectedObjectDetail = string.Empty;

                        // Resolution
                        GUI.Label(new Rect(20, 120, 300, 30), m_textManager.GetText("ID_VIDEOMODE") + ":", m_styleLabelMiddleRight);
                        // The arrows step through the list of supported modes by index and wrap at
                        // both ends, e.g. with 5 modes left from index 0 goes to 4 and right from
                        // 4 goes to 0; in the editor they only play the click.
                        if (GUI.Button(new Rect(330, 120, 30, 30), "", m_styleButtonArrowLeft))
                        {
                            PlaySfx(sfxButton);

                            if (!Application.isEditor)
                            {
                                int nextResolutionIndex = m_settings.GetVideoModeIndex(m_settings.GetVideoMode());
                                nextResolutionIndex--;
                                if (nextResolutionIndex < 0)
                                {
                                    nextResolutionIndex = m_settings.GetVideoModeCount() - 1;
                                }
                                m_settings.SetVideoModeByIndex(nextResolutionIndex);
                            }
                        }
                        if (GUI.Button(new Rect(600, 120, 30, 30), "", m_styleButtonArrowRight))
                        {
                            PlaySfx(sfxButton);

                            if (!Application.isEditor)
                            {
                                int nextResolutionIndex = m_settings.GetVideoModeIndex(m_settings.GetVideoMode());
                                nextResolutionIndex++;
                                if (nextResolutionIndex > (m_settings.GetVideoModeCount() - 1))
                                {
                                    nextResolutionIndex = 0;
                                }
                                m_settings.SetVideoModeByIndex(nextResolutionIndex);
                            }
                        }
                        // The value box shows the stored mode only in a fullscreen player; editor
                        // and windowed builds show fixed text, although outside the editor the
                        // arrows still change the stored mode.
                        if (!Application.isEditor && !windowed)
                        {
                            Resolution videoMode = m_settings.GetVideoMode();
                            GUI.Label(new Rect(370, 120, 220, 30), Settings.GetVideoModeDesc(videoMode), m_styleLabelFieldMiddleCenter);
                        }
                        else if (Application.isEditor)
                        {
                            GUI.Label(new Rect(370, 120, 220, 30), "Editor", m_styleLabelFieldMiddleCenter);
                        }
                        else
                        {
                            GUI.Label(new Rect(370, 120, 220, 30), "Windowed", m_styleLabelFieldMiddleCenter);
                        }


                        // Qualitylevel
                        GUI.Label(new Rect(20, 160, 300, 30), m_textManager.GetText("ID_QUALITY") + ":", m_styleLabelMiddleRight);
                        if (GUI.Button(new Rect(330, 160, 30, 30), "", m_styleButtonArrowLeft))
                        {
                            PlaySfx(sfxButton);

                            // Left arrow: Fastest goes to Fantastic on a high-end system and to
                            // Fast otherwise, Fast to Fastest, and Fantastic to Fast; so on a
                            // system that is not high-end the arrows only alternate between
                            // Fastest and Fast.
                            switch (m_settings.GetQualityLevel())
                            {
                                case (int)Settings.QualityLevels.Fastest:
                                    if (m_settings.IsHighEndSystem())
                                    {
                                        m_settings.SetQualityLevel((int)Settings.QualityLevels.Fantastic);
                                    }
                                    else
                                    {
                                        m_settings.SetQualityLevel((int)Settings.QualityLevels.Fast);
                                    }
                                    break;

                                case (int)Settings.QualityLevels.Fast:
                                    m_settings.SetQualityLevel((int)Settings.QualityLevels.Fastest);
                                    break;

                                case (int)Settings.QualityLevels.Fantastic:
                                    m_settings.SetQualityLevel((int)Settings.QualityLevels.Fast);
                                    break;
                            }

                            // After either arrow, Settings adjusts its dependent options for the
                            // newly chosen level.
                            m_settings.AdjustForQualityLevel(m_settings.GetQualityLevel());
                        }
                        if (GUI.Button(new Rect(600, 160, 30, 30), "", m_styleButtonArrowRight))
                        {
                            PlaySfx(sfxButton);

                            // Right arrow: Fastest to Fast, Fast to Fantastic on a high-end system
                            // and back to Fastest otherwise, Fantastic to Fastest.
                            switch (m_settings.GetQualityLevel())
                            {
                                case (int)Settings.QualityLevels.Fastest:
                                    m_settings.SetQualityLevel((int)Settings.QualityLevels.Fast);
                                    break;

                                case (int)Settings.QualityLevels.Fast:
                                    if (m_settings.IsHighEndSystem())
                                    {
                                        m_settings.SetQualityLevel((int)Settings.QualityLevels.Fantastic);
                                    }
                                    else
                                    {
                                        m_settings.SetQualityLevel((int)Settings.QualityLevels.Fastest);
                                    }
                                    break;

                                case (int)Settings.QualityLevels.Fantastic:
                                    m_settings.SetQualityLevel((int)Settings.QualityLevels.Fastest);
                                    break;
                            }

                            m_settings.AdjustForQualityLevel(m_settings.GetQualityLevel());
                        }
                        // Fastest, Fast and Fantastic are shown as low, medium and high; any other
                        // stored level leaves the box empty.
                        switch (m_settings.GetQualityLevel())
                        {
                            case (int)Settings.QualityLevels.Fastest:
                                selectedQualityLevel = m_textManager.GetText("ID_QUALITY_LOW");
                                break;

                            case (int)Settings.QualityLevels.Fast:
                                selectedQualityLevel = m_textManager.GetText("ID_QUALITY_MEDIUM");
                                break;

                            case (int)Settings.QualityLevels.Fantastic:
                                selectedQualityLevel = m_textManager.GetText("ID_QUALITY_HIGH");
                                break;
                        }
                        GUI.Label(new Rect(370, 160, 220, 30), selectedQualityLevel, m_styleLabelFieldMiddleCenter);

                        // Objectdetail
                        GUI.Label(new Rect(20, 220, 300, 30), m_textManager.GetText("ID_OBJECT_DETAIL") + ":", m_styleLabelMiddleRight);
                        if (GUI.Button(new Rect(330, 220, 30, 30), "", m_styleButtonArrowLeft))
                        {
                            PlaySfx(sfxButton);

                            // Object detail moves around a ring of low, medium and high with
                            // wrap-around in both directions; this choice does not depend on
                            // IsHighEndSystem.
                            switch (m_settings.GetObjectDetail())
                            {
                                case (int)Settings.e_ObjectDetail.LowObjectDetail:
                                    m_settings.SetObjectDetail((int)Settings.e_ObjectDetail.HighObjectDetail);
                                    break;

                                case (int)Settings.e_ObjectDetail.MidObjectDetail:
                                    m_settings.SetObjectDetail((int)Settings.e_ObjectDetail.LowObjectDetail);
                                    break;

                                case (int)Settings.e_ObjectDetail.HighObjectDetail:
                                    m_settings.SetObjectDetail((int)Settings.e_ObjectDetail.MidObjectDetail);
                                    break;
                            }
                        }
                        if (GUI.Button(new Rect(600, 220, 30, 30), "", m_styleButtonArrowRight))
                        {
                            PlaySfx(sfxButton);

                            switch (m_settings.GetObjectDetail())
                            {
                                case (int)Settings.e_ObjectDetail.LowObjectDetail:
                                    m_settings.SetObjectDetail((int)Settings.e_ObjectDetail.MidObjectDetail);
                                    break;

                                case (int)Settings.e_ObjectDetail.MidObjectDetail:
                                    m_settings.SetObjectDetail((int)Settings.e_ObjectDetail.HighObjectDetail);
                                    break;

                                case (int)Settings.e_ObjectDetail.HighObjectDetail:
                                    m_settings.SetObjectDetail((int)Settings.e_ObjectDetail.LowObjectDetail);
                                    break;
                            }
                        }
                        switch (m_settings.GetObjectDetail())
                        {
                            case (int)Settings.e_ObjectDetail.LowObjectDetail:
                                selectedObjectDetail = m_textManager.GetText("ID_LOW");
                                break;

                            case (int)Settings.e_ObjectDetail.MidObjectDetail:
                                selectedObjectDetail = m_textManager.GetText("ID_MEDIUM");
                                break;

                            case (int)Settings.e_ObjectDetail.HighObjectDetail:
                                selectedObjectDetail = m_textManager.GetText("ID_HIGH");
                                break;
                        }
                        GUI.Label(new Rect(370, 220, 220, 30), selectedObjectDetail, m_styleLabelFieldMiddleCenter);

                        // Realtimereflections
                        GUI.Label(new Rect(20, 260, 300, 30), m_textManager.GetText("ID_REALTIME_REFLECTIONS") + ":", m_styleLabelMiddleRight);
                        if (GUI.Button(new Rect(330, 260, 30, 30), "", m_styleButtonArrowLeft))
                        {
                            PlaySfx(sfxButton);

                            // Shown in the order RealtimePerFrame (low), Realtime (medium), Static
                            // (high); as with quality, Static is only reached by these arrows when
                            // IsHighEndSystem is true, and otherwise low and medium alternate.
                            switch (m_settings.GetRealtimeReflections())
                            {
                                case (int)Settings.CubemapTypes.RealtimePerFrame:
                                    if (m_settings.IsHighEndSystem())
                                    {
                                        m_settings.SetRealtimeReflections((int)Settings.CubemapTypes.Static);
                                    }
                                    else
                                    {
                                        m_settings.SetRealtimeReflections((int)Settings.CubemapTypes.Realtime);
                                    }
                                    break;

                                case (int)Settings.CubemapTypes.Realtime:
                                    m_settings.SetRealtimeReflections((int)Settings.CubemapTypes.RealtimePerFrame);
                                    break;

                                case (int)Settings.CubemapTypes.Static:
                                    m_settings.SetRealtimeReflections((int)Settings.CubemapTypes.Realtime);
                                    break;
                            }
                        }
                        if (GUI.Button(new Rect(600, 260, 30, 30), "", m_styleButtonArrowRight))
                        {
                            PlaySfx(sfxButton);

                            switch (m_settings.GetRealtimeReflections())
                            {
                                case (int)Settings.CubemapTypes.RealtimePerFrame:
                                    m_settings.SetRealtimeReflections((int)Settings.CubemapTypes.Realtime);
                                    break;

                                case (int)Settings.CubemapTypes.Realtime:
                                    if (m_settings.IsHighEndSystem())
                                    {
                                        m_settings.SetRealtimeReflections((int)Settings.CubemapTypes.Static);
                                    }
                                    else
                                    {
                                        m_settings.SetRealtimeReflections((int)Settings.CubemapTypes.RealtimePerFrame);
                                    }
                                    break;

                                case (int)Settings.CubemapTypes.Static:
                                    m_settings.SetRealtimeReflections((int)Settings.CubemapTypes.RealtimePerFrame);
                                    break;
                            }
                        }
                        switch (m_settings.GetRealtimeReflections())
                        {
                            case (int)Settings.CubemapTypes.RealtimePerFrame:
                                selectedRealtimeReflections = m_textManager.GetText("ID_LOW");
                                break;

                            case (int)Settings.CubemapTypes.Realtime:
                                selectedRealtimeReflections = m_textManager.GetText("ID_MEDIUM");
                                break;

                            case (int)Settings.CubemapTypes.Static:
                                selectedRealtimeReflections = m_textManager.GetText("ID_HIGH");
                                break;
                        }
                        GUI.Label(new Rect(370, 260, 220, 30), selectedRealtimeReflections, m_styleLabelFieldMiddleCenter);

                        // Warning
                        if (m_settings.GetShadowQuality() == (int)Settings.HardShadowValues.Enabled)
                        {
                            // The shadow warning appears while shadows are on their high setting
                            // (Enabled).
                            GUI.Label(new Rect(40, dialogRect.height - 250, dialogRect.width - 80, 90), m_textManager.GetText("ID_WARNING_SHADOW_QUALITY"), m_guiStyleLabelWarning);
                        }

                        // Shadows Hardness
                        GUI.Label(new Rect(20, 300, 300, 30), m_textManager.GetText("ID_SHADOW_QUALITY") + ":", m_styleLabelMiddleRight);
                        if (GUI.Button(new Rect(330, 300, 30, 30), "", m_styleButtonArrowLeft))
                        {
                            PlaySfx(sfxButton);

                            // Shown as Disabled (low), SixtynSteelBars (medium) and Enabled
                            // (high), and both arrows move around that ring with wrap-around, e.g.
                            // left from low goes to high.
                            switch (m_settings.GetShadowQuality())
                            {
                                case (int)Settings.HardShadowValues.SixtynSteelBars:
                                    m_settings.SetShadowQuality((int)Settings.HardShadowValues.Disabled);
                                    break;

                                case (int)Settings.HardShadowValues.Disabled:
                                    m_settings.SetShadowQuality((int)Settings.HardShadowValues.Enabled);
                                    break;

                                case (int)Settings.HardShadowValues.Enabled:
                                    m_settings.SetShadowQuality((int)Settings.HardShadowValues.SixtynSteelBars);
                                    break;
                            }
                        }
                        if (GUI.Button(new Rect(600, 300, 30, 30), "", m_styleButtonArrowRight))
                        {
                            PlaySfx(sfxButton);

                            switch (m_settings.GetShadowQuality())
                            {
                                case (int)Settings.HardShadowValues.SixtynSteelBars:
                                    m_settings.SetShadowQuality((int)Settings.HardShadowValues.Enabled);
                                    break;

                                case (int)Settings.HardShadowValues.Disabled:
                                    m_settings.SetShadowQuality((int)Settings.HardShadowValues.SixtynSteelBars);
                                    break;

                                case (int)Settings.HardShadowValues.Enabled:
                                    m_settings.SetShadowQuality((int)Settings.HardShadowValues.Disabled);
                                    break;
                            }
                        }
                        switch (m_settings.GetShadowQuality())
                        {
                            case (int)Settings.HardShadowValues.Disabled:
                                selectedShadowQuality = m_textManager.GetText("ID_LOW");
                                break;

                            case (int)Settings.HardShadowValues.SixtynSteelBars:
                                selectedShadowQuality = m_textManager.GetText("ID_MEDIUM");
                                break;

                            case (int)Settings.HardShadowValues.Enabled:
                                selectedShadowQuality = m_textManager.GetText("ID_HIGH");
                                break;
                        }
                        GUI.Label(new Rect(370, 300, 220, 30), selectedShadowQuality, m_styleLabelFieldMiddleCenter);

                        // Ambient Occlusion
                        bool ambientOcclusionActive            = m_settings.GetSSAOEnabled();
                        bool antialiasingActive                = m_settings.GetAntialiasingEnabled();
                        bool hdrRenderingActive                = m_settings.GetHDREnabled();

                        // Each toggle follows the same steps: keep the value before drawing, let
                        // GUI.Toggle return the new one, store it in Settings every frame, and
                        // play the click only when it changed; the caption reads ON or OFF for the
                        // value before this frame's click.
                        bool ambientToggle = ambientOcclusionActive;
                        GUI.Label(new Rect(20, 360, 300, 30), m_textManager.GetText("ID_SSAO") + ":", m_styleLabelMiddleRight);

                        if (ambientOcclusionActive)
                        {
                            ambientOcclusionActive = GUI.Toggle(new Rect(330, 360, 60, 30), ambientOcclusionActive, m_textManager.GetText("ID_ON"), m_styleToggleButton);
                        }
                        else
                        {
                            ambientOcclusionActive = GUI.Toggle(new Rect(330, 360, 60, 30), ambientOcclusionActive, m_textManager.GetText("ID_OFF"), m_styleToggleButton);
                        }

                        m_settings.SetSSAOEnabled(ambientOcclusionActive);

                        if (ambientOcclusionActive != ambientToggle)
                        {
                            PlaySfx(sfxButton);
                        }

                        // Antialiasing
                        bool antialiasingToggle = antialiasingActive;
                        GUI.Label(new Rect(20, 400, 300, 30), m_textManager.GetText("ID_ANTIALIASING") + ":", m_styleLabelMiddleRight);

                        if (antialiasingActive)
                        {
                            antialiasingActive = GUI.Toggle(new Rect(330, 400, 60, 30), antialiasingActive, m_textManager.GetText("ID_ON"), m_styleToggleButton);
                        }
                        else
                        {
                            antialiasingActive = GUI.Toggle(new Rect(330, 400, 60, 30), antialiasingActive, m_textManager.GetText("ID_OFF"), m_styleToggleButton);
                        }

                        m_settings.SetAntialiasingEnabled(antialiasingActive);

                        if (antialiasingActive != antialiasingToggle)
                        {
                            PlaySfx(sfxButton);
                        }

                        // HDR
                        bool hdrToggle = hdrRenderingActive;
                        GUI.Label(new Rect(20, 440, 300, 30), m_textManager.GetText("ID_HDR") + ":", m_styleLabelMiddleRight);

                        if (hdrRenderingActive)
                        {
                            hdrRenderingActive = GUI.Toggle(new Rect(330, 440, 60, 30), hdrRenderingActive, m_textManager.GetText("ID_ON"), m_styleToggleButton);
                        }
                        else
                        {
                            hdrRenderingActive = GUI.Toggle(new Rect(330, 440, 60, 30), hdrRenderingActive, m_textManager.GetText("ID_OFF"), m_styleToggleButton);
                        }

                        m_settings.SetHDREnabled(hdrRenderingActive);

                        if (hdrRenderingActive != hdrToggle)
                        {
                            PlaySfx(sfxButton);
                        }

                        break;

                    // Audio
                    case 1:
                        // Current speaker mode
                        string currentSpeakerMode = string.Empty;
                        // The speaker mode is shown only, never changed here; InitAudio set it
                        // from the driver's capabilities.
                        switch (AudioSettings.speakerMode)
                        {
                            case AudioSpeakerMode.Mono:
                                currentSpeakerMode = m_textManager.GetText("ID_SPEAKER_MODE_MONO");
                                break;

                            case AudioSpeakerMode.Stereo:
                                currentSpeakerMode = m_textManager.GetText("ID_SPEAKER_MODE_STEREO");
                                break;

                            case AudioSpeakerMode.Quad:
                                currentSpeakerMode = m_textManager.GetText("ID_SPEAKER_MODE_QUAD");
                                break;

                            case AudioSpeakerMode.Surround:
                                currentSpeakerMode = m_textManager.GetText("ID_SPEAKER_MODE_SURROUND");
                                break;

                            case AudioSpeakerMode.Mode5point1:
                                currentSpeakerMode = m_textManager.GetText("ID_SPEAKER_MODE_5_POINT_1");
                                break;

                            case AudioSpeakerMode.Mode7point1:
                                currentSpeakerMode = m_textManager.GetText("ID_SPEAKER_MODE_7_POINT_1");
                                break;

                            case AudioSpeakerMode.Prologic:
                                currentSpeakerMode = m_textManager.GetText("ID_SPEAKER_MODE_PROLOGIC");
                                break;
                        }

                        // Speaker Mode
                        GUI.Label(new Rect(20, 120, 300, 30), m_textManager.GetText("ID_SPEAKER_MODE") + ":", m_styleLabelMiddleRight);
                        GUI.Label(new Rect(330, 120, 300, 30), currentSpeakerMode, m_styleLabelFieldMiddleCenter);

                        // Music
                        GUI.Label(new Rect(20, 160, 300, 30), m_textManager.GetText("ID_VOLUME_MUSIC") + ":", m_styleLabelMiddleRight);
                        // Sliders run from 0 to 1 and start from the stored value, so an untouched
                        // slider returns it unchanged.
                        musicVolume = GUI.HorizontalSlider(new Rect(330, 165, 300, 20), m_settings.GetMusicVolume(), 0.0f, 1.0f);
                        GUI.Label(new Rect(20, 200, 300, 30), m_textManager.GetText("ID_VOLUME_SFX") + ":", m_styleLabelMiddleRight);
                        sfxVolume = GUI.HorizontalSlider(new Rect(330, 205, 300, 20), m_settings.GetSfxVolume(), 0.0f, 1.0f);
                        GUI.Label(new Rect(20, 240, 300, 30), m_textManager.GetText("ID_VOLUME_MASTER") + ":", m_styleLabelMiddleRight);
                        masterVolume = GUI.HorizontalSlider(new Rect(330, 245, 300, 20), m_settings.GetMasterVolume(), 0.0f, 1.0f);
                        break;

                    // Input
                    case 2:
                        // Sensitivity
                        float mouseSensitivity = m_settings.GetMouseSensitivity();
                        bool mouseAxisInverted = m_settings.GetMouseAxisInverted();
                        GUI.Label(new Rect(20, 120, 300, 30), m_textManager.GetText("ID_MOUSE_SENSITIVITY") + ":", m_styleLabelMiddleRight);
                        // Sensitivity is stored every frame from the slider, so Cancel relies on
                        // the snapshot taken when the dialog opened.
                        mouseSensitivity = GUI.HorizontalSlider(new Rect(330, 125, 300, 20), m_settings.GetMouseSensitivity(), 0.0f, 1.0f);
                        m_settings.SetMouseSensitivity(mouseSensitivity);

                        bool invertMouseMovementToggle = mouseAxisInverted;
                        GUI.Label(new Rect(20, 160, 300, 30), m_textManager.GetText("ID_MOUSE_INVERT_AXIS") + ":", m_styleLabelMiddleRight);
                        if (mouseAxisInverted)
                        {
                            mouseAxisInverted = GUI.Toggle(new Rect(330, 160, 60, 30), mouseAxisInverted, m_textManager.GetText("ID_ON"), m_styleToggleButton);
                        }
                        else
                        {
                            mouseAxisInverted = GUI.Toggle(new Rect(330, 160, 60, 30), mouseAxisInverted, m_textManager.GetText("ID_OFF"), m_styleToggleButton);
                        }
                        m_settings.SetMouseAxisInverted(mouseAxisInverted);

                        if (mouseAxisInverted != invertMouseMovementToggle)
                        {
                            PlaySfx(sfxButton);
                        }
                        break;

                    // Game
                    case 3:

                        // Choose LengthOfDay
                        string selectedLengthOfDay = string.Empty;

                        // LengthOfDay
                        GUI.Label(new Rect(20, 120, 300, 30), m_textManager.GetText("ID_LENGTH_OF_DAY") + ":", m_styleLabelMiddleRight);
                        if (GUI.Button(new Rect(330, 120, 30, 30), "", m_styleButtonArrowLeft))
                        {
                            PlaySfx(sfxButton);

                            // Length of day moves around a ring of short, normal and long with
                            // wrap-around in both directions.
                            switch (m_settings.GetLengthOfDay())
                            {
                                case (int)Settings.e_LengthOfDay.Short:
                                    m_settings.SetLengthOfDay((int)Settings.e_LengthOfDay.Long);
                                    break;

                                case (int)Settings.e_LengthOfDay.Normal:
                                    m_settings.SetLengthOfDay((int)Settings.e_LengthOfDay.Short);
                                    break;

                                case (int)Settings.e_LengthOfDay.Long:
                                    m_settings.SetLengthOfDay((int)Settings.e_LengthOfDay.Normal);
                                    break;
                            }
                        }
                        if (GUI.Button(new Rect(600, 120, 30, 30), "", m_styleButtonArrowRight))
                        {
                            PlaySfx(sfxButton);

                            switch (m_settings.GetLengthOfDay())
                            {
                                case (int)Settings.e_LengthOfDay.Short:
                                    m_settings.SetLengthOfDay((int)Settings.e_LengthOfDay.Normal);
                                    break;

                                case (int)Settings.e_LengthOfDay.Normal:
                                    m_settings.SetLengthOfDay((int)Settings.e_LengthOfDay.Long);
                                    break;

                                case (int)Settings.e_LengthOfDay.Long:
                                    m_settings.SetLengthOfDay((int)Settings.e_LengthOfDay.Short);
                                    break;
                            }
                        }
                        switch (m_settings.GetLengthOfDay())
                        {
                            case (int)Settings.e_LengthOfDay.Short:
                                selectedLengthOfDay = m_textManager.GetText("ID_SHORT");
                                break;

                            case (int)Settings.e_LengthOfDay.Normal:
                                selectedLengthOfDay = m_textManager.GetText("ID_NORMAL");
                                break;

                            case (int)Settings.e_LengthOfDay.Long:
                                selectedLengthOfDay = m_textManager.GetText("ID_LONG");
                                break;
                        }
                        GUI.Label(new Rect(370, 120, 220, 30), selectedLengthOfDay, m_styleLabelFieldMiddleCenter);
                        break;
                }

                // Apply the current audio settings
                m_settings.SetSfxVolume(sfxVolume);
                m_settings.SetMusicVolume(musicVolume);
                m_settings.SetMasterVolume(masterVolume);

                // Cancel button
                if (GUI.Button(new Rect(20, dialogRect.height - 60, 170, 40), m_textManager.GetText("ID_CANCEL")))
                {
                    PlaySfx(sfxButton);

                    // Has the videomode changed?
                    int currentResolutionIndex = m_settings.GetVideoModeIndex(Screen.currentResolution);
                    int desiredResolutionIndex = m_settings.GetVideoModeIndex(m_settings.GetVideoMode());

                    // Whether the chosen mode differs from the screen is worked out before the old
                    // values are restored, because afterwards GetVideoMode would return the
                    // restored mode.
                    bool videoModeHasChanged = (currentResolutionIndex != desiredResolutionIndex);

                    // Restore old settings
                    m_settings.SetSfxVolume(m_oldSfxVolume);
                    m_settings.SetMusicVolume(m_oldMusicVolume);
                    m_settings.SetMasterVolume(m_oldMasterVolume);
                    m_settings.SetMouseSensitivity(m_oldMouseSensitivity);
                    m_settings.SetMouseAxisInverted(m_oldMouseAxisInverted);
                    m_settings.SetVideoMode(m_oldResolution);
                    m_settings.SetQualityLevel(m_oldQualityLevel);
                    m_settings.SetObjectDetail(m_oldObjectDetail);
                    m_settings.SetRealtimeReflections(m_oldRealtimeReflections);
                    m_settings.SetShadowQuality(m_oldShadowQuality);
                    m_settings.SetSSAOEnabled(m_oldSSAO);
                    m_settings.SetAntialiasingEnabled(m_oldAntialiasing);
                    m_settings.SetHDREnabled(m_oldHDR);
                    m_settings.SetLengthOfDay(m_oldLengthOfDay);

                    // Activate videomode
                    if (!Application.isEditor && videoModeHasChanged)
                    {
                        // Outside the editor, the restored width, height and refresh rate are
                        // applied directly, fullscreen unless the windowed flag is set.
                        Screen.SetResolution(m_settings.GetScreenWidth(), m_settings.GetScreenHeight(), !windowed, m_settings.GetRefreshRate());
                    }

                    // Re-apply quality settings
                    m_settings.ApplyQualityLevel();

                    // Quit the options-dialog
                    m_state = State.MainMenu;
                }

                // Restore button
                if (GUI.Button(new Rect((dialogRect.width - 170) / 2, dialogRect.height - 60, 170, 40), m_textManager.GetText("ID_RESET")))
                {
                    PlaySfx(sfxButton);
                    // Reset writes the defaults to storage at once and stays in the dialog; the
                    // snapshot from when Options opened is untouched, so a Cancel afterwards sets
                    // the in-memory settings back to those values.
                    m_settings.Restore();
                    m_settings.Save();
                    m_settings.ApplyQualityLevel();
                }

                // OK button
                if (GUI.Button(new Rect(dialogRect.width - 190, dialogRect.height - 60, 170, 40), m_textManager.GetText("ID_OK")))
                {
                    PlaySfx(sfxButton);
                    // OK stores the settings and applies the quality level; a changed video mode
                    // is applied by Update on the next frame, once the state is no longer Options.
                    m_settings.Save();
                    m_settings.ApplyQualityLevel();
                    m_state = State.MainMenu;
                }

                // Warning for low-end systems
                if (!m_settings.IsHighEndSystem())
                {
                    // The low-end warning is drawn below whichever tab is open, in the same
                    // rectangle as the shadow warning.
                    GUI.Label(new Rect(40, dialogRect.height - 250, dialogRect.width - 80, 90), m_textManager.GetText("ID_WARNING_LOWEND_SYSTEM"), m_guiStyleLabelWarning);
                }
            }
            // End the group
            GUI.EndGroup();
        }
    }

    /**
     * Draws the credits dialog
     */
    private void DrawCreditsDialog()
    {
        // Dialog
        Rect dialogRect = new Rect(320, 90, 960, 720);

        // Draw the box
        GUI.Box(dialogRect, m_textManager.GetText("ID_CREDITS"), m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // Labels
                GUI.Label(new Rect(20, 50, dialogRect.width - 40, 40), m_textManager.GetText("ID_CREDITS_01"), m_styleLabelLargeMiddleCenter);
                // Fixed layout of larger headings and normal lines at hand-set y positions, all
                // centred across the 920-pixel inner width.
                GUI.Label(new Rect(20, 90, dialogRect.width - 40, 30), m_textManager.GetText("ID_CREDITS_02"), m_styleLabelMiddleCenter);
                GUI.Label(new Rect(20, 130, dialogRect.width - 40, 40), m_textManager.GetText("ID_CREDITS_03"), m_styleLabelLargeMiddleCenter);
                GUI.Label(new Rect(20, 170, dialogRect.width - 40, 30), m_textManager.GetText("ID_CREDITS_04"), m_styleLabelMiddleCenter);
                GUI.Label(new Rect(20, 200, dialogRect.width - 40, 30), m_textManager.GetText("ID_CREDITS_05"), m_styleLabelMiddleCenter);
                GUI.Label(new Rect(20, 230, dialogRect.width - 40, 30), m_textManager.GetText("ID_CREDITS_06"), m_styleLabelMiddleCenter);
                GUI.Label(new Rect(20, 260, dialogRect.width - 40, 30), m_textManager.GetText("ID_CREDITS_07"), m_styleLabelMiddleCenter);
                GUI.Label(new Rect(20, 300, dialogRect.width - 40, 30), m_textManager.GetText("ID_CREDITS_08"), m_styleLabelMiddleCenter);
                GUI.Label(new Rect(20, 330, dialogRect.width - 40, 30), m_textManager.GetText("ID_CREDITS_09"), m_styleLabelMiddleCenter);
                GUI.Label(new Rect(20, 370, dialogRect.width - 40, 40), m_textManager.GetText("ID_CREDITS_10"), m_styleLabelLargeMiddleCenter);
                GUI.Label(new Rect(20, 410, dialogRect.width - 40, 30), m_textManager.GetText("ID_CREDITS_11"), m_styleLabelMiddleCenter);
                GUI.Label(new Rect(20, 440, dialogRect.width - 40, 30), m_textManager.GetText("ID_CREDITS_12"), m_styleLabelMiddleCenter);
                GUI.Label(new Rect(20, 470, dialogRect.width - 40, 30), m_textManager.GetText("ID_CREDITS_13"), m_styleLabelMiddleCenter);
                GUI.Label(new Rect(20, 520, dialogRect.width - 40, 60), m_textManager.GetText("ID_CREDITS_14"), m_styleLabelMiddleCenter);

                // Back button
                if (GUI.Button(new Rect(395, dialogRect.height - 60, 170, 40), m_textManager.GetText("ID_BACK")))
                {
                    PlaySfx(sfxButton);
                    // Back returns to the main menu without a fade.
                    m_state = State.MainMenu;
                }
            }
            // End the group
            GUI.EndGroup();
        }
    }

    /**
     * Draws demo info text
     */
    private void DrawDemoScreenDialog()
    {
        // Size an position of the box
        float dialogWidth = 620f;
        float dialogHeight = 440f;
        // Centred the same way as the serial dialogs: a 620 by 440 box at x 490 and y 230.
        Rect dialogRect = new Rect((1600.0f - dialogWidth) / 2.0f, (900.0f - dialogHeight) / 2.0f, dialogWidth, dialogHeight);

        // Draw the box
        GUI.Box(dialogRect, string.Empty, m_styleDialogBox);
        {
            // Start Group
            GUI.BeginGroup(dialogRect);
            {
                // Text
                GUI.Label(new Rect(20, 30, dialogWidth, dialogHeight - 80), m_textManager.GetText("ID_DEMOVERSION_ENDTEXT"));

                // Solnenix-Button
                if (GUI.Button(new Rect(20, dialogHeight - 60, 160, 40), m_textManager.GetText("ID_SOLNENIX")))
                {
                    PlaySfx(sfxButton);
                    // The left button opens the URL constant with Application.OpenURL and leaves
                    // the dialog open.
                    Application.OpenURL(SOLNENIX_URL);
                }

                // Close-Button
                if (GUI.Button(new Rect(dialogWidth - 180, dialogHeight - 60, 160, 40), m_textManager.GetText("ID_CLOSE")))
                {
                    PlaySfx(sfxButton);
                    // Close returns to the main menu without starting the next day.
                    m_state = State.MainMenu;
                }
            }
            // End the group
            GUI.EndGroup();
        }
    }

    /**
     * Plays a new effect using the sfx channel
     * @param clip AudioClip to use
     */
    private void PlaySfx(AudioClip clip)
    {
        // Use the audiosourcesfx gameobject
        m_audioSourceSfx.PlayOneShot(clip, m_settings.GetSfxVolume());
    }

    /**
     * Fetches a list of all savegame files
     */
    private void GetFileList()
    {
        // Get list of all files
        DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath);
        // Files come from Application.persistentDataPath, and the pattern *.sav* matches names
        // with .sav followed by anything, such as .save; the order is whatever GetFiles returns,
        // with no sorting.
        m_savegameFileList = dir.GetFiles("*.sav*");

        // Reset filename/selection
        m_savegameFilename = string.Empty;
        // The selection is reset to -2 because indices from the old list may now point at other
        // files, and the view scrolls back to the top.
        m_savegameFileIndex = -2;
        m_savegameScrollPos = Vector2.zero;
    }

    /**
     * Check if a file with this filename already exists
     */
    private bool CheckIfFilenameExists(string filename)
    {
        bool exists = false;

        // Linear search over the last fetched list; backslashes in the list's full paths become
        // forward slashes and the comparison ignores case, so a/b.sav matches A\B.SAV.
        for (int i = 0; i < m_savegameFileList.Length; i++)
        {
            // Windows (File info) filenames use back slashes instead of forward slashes, so convert it
            string compareFilename = m_savegameFileList[i].FullName.Replace("\\", "/");

            // Filenames are ignored case, so make sure we check without case
            if (String.Compare(filename, compareFilename, true) == 0)
            {
                exists = true;
                break;
            }
        }

        // False when no entry matches, including when the list is empty.
        return exists;
    }

    /**
     * Do a fade-in update
     * @param newState
     */
    private void FadeIn(State newState)
    {
        // Display the screen using a fade-in effect
        if ((m_fadeTime += Time.deltaTime) > FADE_TIME)
        {
            // Time adds up frame by frame; once it passes FADE_TIME (one second) the fade snaps to
            // its end value, switches state and clears the timer so the next fade starts from
            // zero; at 60 frames per second this takes about 60 frames.
            m_fadeTime = 0.0f;
            m_fadeAlpha = 1.0f;
            m_state = newState;
        }
        else
        {
            // The alpha is the elapsed fraction, e.g. 0.3 seconds gives 0.3.
            m_fadeAlpha = Mathf.Clamp01(m_fadeTime / FADE_TIME);
        }
    }

    /**
     * Do a fade-out update
     * @param newState
     */
    private void FadeOut(State newState)
    {
        // Remove the screen using a fade-out effect
        if ((m_fadeTime += Time.deltaTime) > FADE_TIME)
        {
            // Same timing as FadeIn, ending with the alpha pinned to 0 and the timer cleared.
            m_fadeTime = 0.0f;
            m_fadeAlpha = 0.0f;
            m_state = newState;
        }
        else
        {
            // The alpha falls as one minus the elapsed fraction, e.g. 0.3 seconds gives 0.7.
            m_fadeAlpha = Mathf.Clamp01(1.0f - (m_fadeTime / FADE_TIME));
        }
    }

    /** 
     * Loads the game level via the Unity API
     * @param levelIndex The Scene Index to load 
     */
    private IEnumerator LoadLevelCoroutine(int levelIndex)
    {
        // Start loading the scene asynchronously
        m_asyncOperation = Application.LoadLevelAsync(levelIndex);

        // Wait for the scene to load
        yield return m_asyncOperation;
    }

    /**
     * Transfer data from game management to this object
     */
    private void GetDataFromGameGlobals() 
    {
        // Copies score, rank and day counters from GameGlobals; for the arrays only indices 0 and
        // 3 to 10 have matching fields, so indices 1 and 2 are not read.
        m_points = GameGlobals.score;
        m_rank = GameGlobals.rang;
        m_daysPlayed = GameGlobals.spieltage;
        m_daysWithoutAccident = GameGlobals.unfallfreieTage;

        // Index 0 fills the F01 fields, and from index 3 on each index n fills the fields with
        // suffix n + 1.
        m_tankstandF01 = GameGlobals.fahrzeugTankstand[0];
        m_wasserstandF01 = GameGlobals.wasserfuellstand[0];
        m_feuerloescherFuellstandF01 = GameGlobals.feuerloescherFuellstand[0];
        m_atemluftFuellstandF01 = GameGlobals.atemluftFuellstand[0];

        m_tankstandF04 = GameGlobals.fahrzeugTankstand[3];
        m_wasserstandF04 = GameGlobals.wasserfuellstand[3];
        m_feuerloescherFuellstandF04 = GameGlobals.feuerloescherFuellstand[3];
        m_atemluftFuellstandF04 = GameGlobals.atemluftFuellstand[3];

        m_tankstandF05 = GameGlobals.fahrzeugTankstand[4];
        m_wasserstandF05 = GameGlobals.wasserfuellstand[4];
        m_feuerloescherFuellstandF05 = GameGlobals.feuerloescherFuellstand[4];
        m_atemluftFuellstandF05 = GameGlobals.atemluftFuellstand[4];

        m_tankstandF06 = GameGlobals.fahrzeugTankstand[5];
        m_wasserstandF06 = GameGlobals.wasserfuellstand[5];
        m_feuerloescherFuellstandF06 = GameGlobals.feuerloescherFuellstand[5];
        m_atemluftFuellstandF06 = GameGlobals.atemluftFuellstand[5];

        m_tankstandF07 = GameGlobals.fahrzeugTankstand[6];
        m_wasserstandF07 = GameGlobals.wasserfuellstand[6];
        m_feuerloescherFuellstandF07 = GameGlobals.feuerloescherFuellstand[6];
        m_atemluftFuellstandF07 = GameGlobals.atemluftFuellstand[6];

        m_tankstandF08 = GameGlobals.fahrzeugTankstand[7];
        m_wasserstandF08 = GameGlobals.wasserfuellstand[7];
        m_feuerloescherFuellstandF08 = GameGlobals.feuerloescherFuellstand[7];
        m_atemluftFuellstandF08 = GameGlobals.atemluftFuellstand[7];

        m_tankstandF09 = GameGlobals.fahrzeugTankstand[8];
        m_wasserstandF09 = GameGlobals.wasserfuellstand[8];
        m_feuerloescherFuellstandF09 = GameGlobals.feuerloescherFuellstand[8];
        m_atemluftFuellstandF09 = GameGlobals.atemluftFuellstand[8];

        m_tankstandF10 = GameGlobals.fahrzeugTankstand[9];
        m_wasserstandF10 = GameGlobals.wasserfuellstand[9];
        m_feuerloescherFuellstandF10 = GameGlobals.feuerloescherFuellstand[9];
        m_atemluftFuellstandF10 = GameGlobals.atemluftFuellstand[9];

        m_tankstandF11 = GameGlobals.fahrzeugTankstand[10];
        m_wasserstandF11 = GameGlobals.wasserfuellstand[10];
        m_feuerloescherFuellstandF11 = GameGlobals.feuerloescherFuellstand[10];
        m_atemluftFuellstandF11 = GameGlobals.atemluftFuellstand[10];

        // Vitality and the lieblingsBMA values are copied one to one.
        m_vitalityKondition = GameGlobals.vitalityKondition;
        m_vitalityKraft = GameGlobals.vitalityKraft;
        m_vitalityMuedigkeit = GameGlobals.vitalityMuedigkeit;
        m_vitalityPermanentKondition = GameGlobals.vitalityPermanentKondition;
        m_vitalityPermanentKraft = GameGlobals.vitalityPermanentKraft;
        m_vitalityPermanentMuedigkeit = GameGlobals.vitalityPermanentMuedigkeit;
        m_lieblingsBMA = GameGlobals.lieblingsBMA;
        m_lieblingsBMACount = GameGlobals.lieblingsBMACount;
    }

    /**
     * Calculate score for gameplay
     */
    private void CalcScore()
    {
        // Default
        m_hasBeenDegraded = false;
        // Both flags start false, so only this call's checks decide which rank change, if any, is
        // reported.
        m_hasBeenPromoted = false;

        // Calc score
        m_pointsEarned = m_points - s_pointsLastDay;

        // This should never ever happen
        if (m_pointsEarned < 0)
        {
            // Points earned are the level's returned score minus the points handed to it, e.g. 100
            // in and 160 back gives 60; a negative result is logged and treated as 0.
            Debug.Log("INCONSISTENT SCORE!");
            m_pointsEarned = 0;
        }

        // Punktabzug wegen nicht erledigtem Auftrag - Einsatz fehlgeschlagen
        if (GameGlobals.ingameExitCondition == GameGlobals.INGAME_EXIT_CONDITION.DAY_END_FAIL)
        {
            // Each failure flag overwrites the deduction, so when several are set the last one in
            // this list decides the amount.
            if (GameGlobals.missionFailCarCrash == true)
            {
                m_punktabzugEinsatzFehlgeschlagen = GameGlobals.PUNKTABZUG_FAIL_CAR_CRASH;
            }
            if (GameGlobals.missionFailTankLeer == true)
            {
                m_punktabzugEinsatzFehlgeschlagen = GameGlobals.PUNKTABZUG_FAIL_TANK_LEER;
            }
            if (GameGlobals.missionFailZeitlimit == true)
            {
                m_punktabzugEinsatzFehlgeschlagen = GameGlobals.PUNKTABZUG_FAIL_TIME_OUT;
            }
            if (GameGlobals.missionFailPlayerDamage == true)
            {
                m_punktabzugEinsatzFehlgeschlagen = GameGlobals.PUNKTABZUG_FAIL_PLAYER_KILLED;
            }
            if (GameGlobals.missionFailPlayerDamagePoison == true)
            {
                m_punktabzugEinsatzFehlgeschlagen = GameGlobals.PUNKTABZUG_FAIL_PLAYER_KILLED_POISON;
            }
            if (GameGlobals.missionFailPlayerDamageRadioactive == true)
            {
                m_punktabzugEinsatzFehlgeschlagen = GameGlobals.PUNKTABZUG_FAIL_PLAYER_KILLED_RADIOACTIVE;
            }
            if (GameGlobals.missionFailFireOutOfControl == true)
            {
                m_punktabzugEinsatzFehlgeschlagen = GameGlobals.PUNKTABZUG_FAIL_FIRE_OUT_OF_CONTROL;
            }
            if (GameGlobals.missionFailCarDamageFire == true)
            {
                m_punktabzugEinsatzFehlgeschlagen = GameGlobals.PUNKTABZUG_FAIL_CAR_DAMAGE_FIRE;
            }
            if (GameGlobals.missionFailCarCrashAirplane == true)
            {
                m_punktabzugEinsatzFehlgeschlagen = GameGlobals.PUNKTABZUG_FAIL_CAR_CRASH_AIRPLANE;
            }
            if (GameGlobals.missionFailBMA == true)
            {
                m_punktabzugEinsatzFehlgeschlagen = GameGlobals.PUNKTABZUG_FAIL_BMA;
            }
        }

        // Punkteabzug fuer unnoetige Instandsetzung
        if (GameGlobals.unnoetigeInstandsetzung == true)
            m_punktabzugUnnoetigeInstandsetzung = GameGlobals.PUNKTABZUG_UNNOETIGE_INSTANDSETZUNG;

        // Punktabzug einsaetze mit fehlerhafter beleuchtung
        if (GameGlobals.einsaetzeMitFehlerhafterBeleuchtung > 0)
            m_punktabzugFehlerhafteBeleuchtung = GameGlobals.PUNKTABZUG_EINSAETZE_MIT_FEHLERHAFTER_BELEUCHTUNG;

        // Punktabzug unvollstaendige zaunkontrolle
        if (GameGlobals.zaunkontrolleOK == false)
            m_punktabzugZaunkontrolleUnvollstaendig = GameGlobals.PUNKTABZUG_ZAUNKONTROLLE_UNVOLLSTAENDIG;

        // Punktabzug wegerecht verstoss
        if ((GameGlobals.wegrechtVerstoss_01 == true) || (GameGlobals.wegrechtVerstoss_02 == true) || (GameGlobals.wegrechtVerstoss_03 == true))
            m_punktabzugWegerechtVerstoss = GameGlobals.PUNKTABZUG_WEGERECHT_VERSTOSS;

        // Punkte fuer richtige Instandsetzung
        if (GameGlobals.richtigeInstandsetzung == true)
            m_bonuspunkteRichtigeInstandsetzung = GameGlobals.PLUSPUNKTE_RICHTIGE_INSTANDSETZUNG;

        // Punktabzug abziehen
        m_points -= m_punktabzugEinsatzFehlgeschlagen;
        // All five deductions are subtracted and the bonus added, e.g. 160 points with deductions
        // of 50 and 20 and a bonus of 10 leave 100.
        m_points -= m_punktabzugUnnoetigeInstandsetzung;
        m_points -= m_punktabzugFehlerhafteBeleuchtung;
        m_points -= m_punktabzugZaunkontrolleUnvollstaendig;
        m_points -= m_punktabzugWegerechtVerstoss;

        // Punktzugabe fuer richtige Instandsetzung
        m_points += m_bonuspunkteRichtigeInstandsetzung;

        // Real point count without overflow at the boundaries
        m_pointsTotal = m_points;
        // The displayed total never goes below zero, e.g. a balance of -30 shows as 0.
        if (m_pointsTotal < 0)
        {
            m_pointsTotal = 0;
        }

        // Check if the user is eligible for degradation
        if ((m_rank > 0) && (m_points < 0))
        {
            // Degradation needs a negative balance above rank 0, e.g. rank 3 at -30 points drops
            // to rank 2 and the points are floored at 0 further down; rank 0 cannot drop.
            m_rank--;
            m_hasBeenDegraded = true;
        }

        // Check if the user is eligible for promotion
        if ((m_rank < 7) && (m_points >= GameGlobals.PUNKTE_RANG[m_rank + 1]))
        {
            // Promotion compares the points with PUNKTE_RANG for the next rank and resets the
            // points to 0, so each rank counts from zero; at rank 7 the short-circuit keeps
            // PUNKTE_RANG[8] from being read.
            m_rank++;
            m_hasBeenPromoted = true;
            m_points = 0;
        }

        // Security
        if (m_points < 0)
        {
            // Points left negative without a degradation, which only happens at rank 0, are
            // floored at zero as well.
            m_points = 0;
        }

        // Needed points til next promotion
        if (m_hasBeenPromoted || m_hasBeenDegraded)
        {
            // No remaining-points note is shown on a day with a rank change.
            m_pointsRequired = 0;
        }
        else if (m_rank < 7)
        {
            // E.g. if PUNKTE_RANG[3] were 500 and a rank-2 player held 320 points, 180 would
            // remain.
            m_pointsRequired = GameGlobals.PUNKTE_RANG[m_rank + 1] - m_points;
        }
        else
        {
            // At the top rank 7 there is no next threshold, so nothing remains.
            m_pointsRequired = 0;
        }
    }

    /**
     * Get rank as string
     * @param rank
     */
    private string GetRankAsString(int rank)
    {
        string output = string.Empty;

        // Rank index 0 to 7 maps to text IDs RANK_01 to RANK_08; any other value returns an empty
        // string.
        switch (rank)
        {
            case 0:
                output = m_textManager.GetText("ID_RANK_01");
                break;

            case 1:
                output = m_textManager.GetText("ID_RANK_02");
                break;

            case 2:
                output = m_textManager.GetText("ID_RANK_03");
                break;

            case 3:
                output = m_textManager.GetText("ID_RANK_04");
                break;

            case 4:
                output = m_textManager.GetText("ID_RANK_05");
                break;

            case 5:
                output = m_textManager.GetText("ID_RANK_06");
                break;

            case 6:
                output = m_textManager.GetText("ID_RANK_07");
                break;

            case 7:
                output = m_textManager.GetText("ID_RANK_08");
                break;
        }

        return output;
    }

    /**
     * Transfer data from this object to game management
     */
    private void PassDataToGameGlobals()
    {
        // Audio
        GameGlobals.sfx_volume = m_settings.GetSfxVolume();
        // Copies the current audio and video settings, the new-game flags and the game data into
        // GameGlobals; it runs before each fade into the level and once after scoring in Start.
        GameGlobals.master_volume = m_settings.GetMasterVolume();
        GameGlobals.music_volume = m_settings.GetMusicVolume();

        // Video
        GameGlobals.realtimeReflections = m_settings.GetRealtimeReflections();
        GameGlobals.shadowQuality = m_settings.GetShadowQuality();
        GameGlobals.object_detail = m_settings.GetObjectDetail();
        GameGlobals.ambientOcclusionActive = m_settings.GetSSAOEnabled();
        GameGlobals.antialiasingActive = m_settings.GetAntialiasingEnabled();
        GameGlobals.hdrRenderingActive = m_settings.GetHDREnabled();

        // Other
        GameGlobals.neues_spiel = m_newGameStarted;
        // Both flags are whatever the last tutorial answer or load confirmation set.
        GameGlobals.skip_tutorial = m_skipTutorial;

        // Game data
        GameGlobals.rang = m_rank;
        // score receives m_points after CalcScore's resets, which is 0 right after a promotion.
        GameGlobals.score = m_points;
        GameGlobals.spieltage = m_daysPlayed;
        GameGlobals.unfallfreieTage = m_daysWithoutAccident;

        // Writes back the same indices GetDataFromGameGlobals reads, so indices 1 and 2 of each
        // array are left as they are.
        GameGlobals.fahrzeugTankstand[0] = m_tankstandF01;
        GameGlobals.wasserfuellstand[0] = m_wasserstandF01;
        GameGlobals.feuerloescherFuellstand[0] = m_feuerloescherFuellstandF01;
        GameGlobals.atemluftFuellstand[0] = m_atemluftFuellstandF01;

        GameGlobals.fahrzeugTankstand[3] = m_tankstandF04;
        GameGlobals.wasserfuellstand[3] = m_wasserstandF04;
        GameGlobals.feuerloescherFuellstand[3] = m_feuerloescherFuellstandF04;
        GameGlobals.atemluftFuellstand[3] = m_atemluftFuellstandF04;

        GameGlobals.fahrzeugTankstand[4] = m_tankstandF05;
        GameGlobals.wasserfuellstand[4] = m_wasserstandF05;
        GameGlobals.feuerloescherFuellstand[4] = m_feuerloescherFuellstandF05;
        GameGlobals.atemluftFuellstand[4] = m_atemluftFuellstandF05;

        GameGlobals.fahrzeugTankstand[5] = m_tankstandF06;
        GameGlobals.wasserfuellstand[5] = m_wasserstandF06;
        GameGlobals.feuerloescherFuellstand[5] = m_feuerloescherFuellstandF06;
        GameGlobals.atemluftFuellstand[5] = m_atemluftFuellstandF06;

        GameGlobals.fahrzeugTankstand[6] = m_tankstandF07;
        GameGlobals.wasserfuellstand[6] = m_wasserstandF07;
        GameGlobals.feuerloescherFuellstand[6] = m_feuerloescherFuellstandF07;
        GameGlobals.atemluftFuellstand[6] = m_atemluftFuellstandF07;

        GameGlobals.fahrzeugTankstand[7] = m_tankstandF08;
        GameGlobals.wasserfuellstand[7] = m_wasserstandF08;
        GameGlobals.feuerloescherFuellstand[7] = m_feuerloescherFuellstandF08;
        GameGlobals.atemluftFuellstand[7] = m_atemluftFuellstandF08;

        GameGlobals.fahrzeugTankstand[8] = m_tankstandF09;
        GameGlobals.wasserfuellstand[8] = m_wasserstandF09;
        GameGlobals.feuerloescherFuellstand[8] = m_feuerloescherFuellstandF09;
        GameGlobals.atemluftFuellstand[8] = m_atemluftFuellstandF09;

        GameGlobals.fahrzeugTankstand[9] = m_tankstandF10;
        GameGlobals.wasserfuellstand[9] = m_wasserstandF10;
        GameGlobals.feuerloescherFuellstand[9] = m_feuerloescherFuellstandF10;
        GameGlobals.atemluftFuellstand[9] = m_atemluftFuellstandF10;

        GameGlobals.fahrzeugTankstand[10] = m_tankstandF11;
        GameGlobals.wasserfuellstand[10] = m_wasserstandF11;
        GameGlobals.feuerloescherFuellstand[10] = m_feuerloescherFuellstandF11;
        GameGlobals.atemluftFuellstand[10] = m_atemluftFuellstandF11;

        GameGlobals.vitalityKondition = m_vitalityKondition;
        GameGlobals.vitalityKraft = m_vitalityKraft;
        GameGlobals.vitalityMuedigkeit = m_vitalityMuedigkeit;
        GameGlobals.vitalityPermanentKondition = m_vitalityPermanentKondition;
        GameGlobals.vitalityPermanentKraft = m_vitalityPermanentKraft;
        GameGlobals.vitalityPermanentMuedigkeit = m_vitalityPermanentMuedigkeit;
        GameGlobals.lieblingsBMA = m_lieblingsBMA;
        GameGlobals.lieblingsBMACount = m_lieblingsBMACount;
    }

    /**
     * Transfer data from savegame object to this gameobject
     */
    private void GetDataFromSavegame()
    {
        // Fills the same fields from Savegame's named values after Savegame.Load has succeeded;
        // the tutorial and new-game flags are set by the caller instead.
        m_rank = Savegame.rank;
        m_points = Savegame.points;
        m_daysPlayed = Savegame.daysPlayed;
        m_daysWithoutAccident = Savegame.daysWithoutAccident;

        m_tankstandF01 = Savegame.tankstandF01;
        m_tankstandF04 = Savegame.tankstandF04;
        m_tankstandF05 = Savegame.tankstandF05;
        m_tankstandF06 = Savegame.tankstandF06;
        m_tankstandF07 = Savegame.tankstandF07;
        m_tankstandF08 = Savegame.tankstandF08;
        m_tankstandF09 = Savegame.tankstandF09;
        m_tankstandF10 = Savegame.tankstandF10;
        m_tankstandF11 = Savegame.tankstandF11;
        m_wasserstandF01 = Savegame.wasserstandF01;
        m_wasserstandF04 = Savegame.wasserstandF04;
        m_wasserstandF05 = Savegame.wasserstandF05;
        m_wasserstandF06 = Savegame.wasserstandF06;
        m_wasserstandF07 = Savegame.wasserstandF07;
        m_wasserstandF08 = Savegame.wasserstandF08;
        m_wasserstandF09 = Savegame.wasserstandF09;
        m_wasserstandF10 = Savegame.wasserstandF10;
        m_wasserstandF11 = Savegame.wasserstandF11;
        m_feuerloescherFuellstandF01 = Savegame.feuerloescherFuellstandF01;
        m_feuerloescherFuellstandF04 = Savegame.feuerloescherFuellstandF04;
        m_feuerloescherFuellstandF05 = Savegame.feuerloescherFuellstandF05;
        m_feuerloescherFuellstandF06 = Savegame.feuerloescherFuellstandF06;
        m_feuerloescherFuellstandF07 = Savegame.feuerloescherFuellstandF07;
        m_feuerloescherFuellstandF08 = Savegame.feuerloescherFuellstandF08;
        m_feuerloescherFuellstandF09 = Savegame.feuerloescherFuellstandF09;
        m_feuerloescherFuellstandF10 = Savegame.feuerloescherFuellstandF10;
        m_feuerloescherFuellstandF11 = Savegame.feuerloescherFuellstandF11;
        m_atemluftFuellstandF01 = Savegame.atemluftFuellstandF01;
        m_atemluftFuellstandF04 = Savegame.atemluftFuellstandF04;
        m_atemluftFuellstandF05 = Savegame.atemluftFuellstandF05;
        m_atemluftFuellstandF06 = Savegame.atemluftFuellstandF06;
        m_atemluftFuellstandF07 = Savegame.atemluftFuellstandF07;
        m_atemluftFuellstandF08 = Savegame.atemluftFuellstandF08;
        m_atemluftFuellstandF09 = Savegame.atemluftFuellstandF09;
        m_atemluftFuellstandF10 = Savegame.atemluftFuellstandF10;
        m_atemluftFuellstandF11 = Savegame.atemluftFuellstandF11;
        m_vitalityKondition = Savegame.vitalityKondition;
        m_vitalityKraft = Savegame.vitalityKraft;
        m_vitalityMuedigkeit = Savegame.vitalityMuedigkeit;
        m_vitalityPermanentKondition = Savegame.vitalityPermanentKondition;
        m_vitalityPermanentKraft = Savegame.vitalityPermanentKraft;
        m_vitalityPermanentMuedigkeit = Savegame.vitalityPermanentMuedigkeit;
        m_lieblingsBMA = Savegame.lieblingsBMA;
        m_lieblingsBMACount = Savegame.lieblingsBMACount;
    }
    
    /**
     * Transfer data from this gameobject to the savegame object
     */
    private void PassDataToSavegame()
    {
        // Called before each Savegame.Save and before the autosave in Start, so the file receives
        // the fields as they stand at that moment.
        Savegame.rank = m_rank;
        Savegame.points = m_points;
        Savegame.daysPlayed = m_daysPlayed;
        Savegame.daysWithoutAccident = m_daysWithoutAccident;

        Savegame.tankstandF01 = m_tankstandF01;
        Savegame.tankstandF04 = m_tankstandF04;
        Savegame.tankstandF05 = m_tankstandF05;
        Savegame.tankstandF06 = m_tankstandF06;
        Savegame.tankstandF07 = m_tankstandF07;
        Savegame.tankstandF08 = m_tankstandF08;
        Savegame.tankstandF09 = m_tankstandF09;
        Savegame.tankstandF10 = m_tankstandF10;
        Savegame.tankstandF11 = m_tankstandF11;
        Savegame.wasserstandF01 = m_wasserstandF01;
        Savegame.wasserstandF04 = m_wasserstandF04;
        Savegame.wasserstandF05 = m_wasserstandF05;
        Savegame.wasserstandF06 = m_wasserstandF06;
        Savegame.wasserstandF07 = m_wasserstandF07;
        Savegame.wasserstandF08 = m_wasserstandF08;
        Savegame.wasserstandF09 = m_wasserstandF09;
        Savegame.wasserstandF10 = m_wasserstandF10;
        Savegame.wasserstandF11 = m_wasserstandF11;
        Savegame.feuerloescherFuellstandF01 = m_feuerloescherFuellstandF01;
        Savegame.feuerloescherFuellstandF04 = m_feuerloescherFuellstandF04;
        Savegame.feuerloescherFuellstandF05 = m_feuerloescherFuellstandF05;
        Savegame.feuerloescherFuellstandF06 = m_feuerloescherFuellstandF06;
        Savegame.feuerloescherFuellstandF07 = m_feuerloescherFuellstandF07;
        Savegame.feuerloescherFuellstandF08 = m_feuerloescherFuellstandF08;
        Savegame.feuerloescherFuellstandF09 = m_feuerloescherFuellstandF09;
        Savegame.feuerloescherFuellstandF10 = m_feuerloescherFuellstandF10;
        Savegame.feuerloescherFuellstandF11 = m_feuerloescherFuellstandF11;
        Savegame.atemluftFuellstandF01 = m_atemluftFuellstandF01;
        Savegame.atemluftFuellstandF04 = m_atemluftFuellstandF04;
        Savegame.atemluftFuellstandF05 = m_atemluftFuellstandF05;
        Savegame.atemluftFuellstandF06 = m_atemluftFuellstandF06;
        Savegame.atemluftFuellstandF07 = m_atemluftFuellstandF07;
        Savegame.atemluftFuellstandF08 = m_atemluftFuellstandF08;
        Savegame.atemluftFuellstandF09 = m_atemluftFuellstandF09;
        Savegame.atemluftFuellstandF10 = m_atemluftFuellstandF10;
        Savegame.atemluftFuellstandF11 = m_atemluftFuellstandF11;
        Savegame.vitalityKondition = m_vitalityKondition;
        Savegame.vitalityKraft = m_vitalityKraft;
        Savegame.vitalityMuedigkeit = m_vitalityMuedigkeit;
        Savegame.vitalityPermanentKondition = m_vitalityPermanentKondition;
        Savegame.vitalityPermanentKraft = m_vitalityPermanentKraft;
        Savegame.vitalityPermanentMuedigkeit = m_vitalityPermanentMuedigkeit;
        Savegame.lieblingsBMA = m_lieblingsBMA;
        Savegame.lieblingsBMACount = m_lieblingsBMACount;
    }

    /**
     * Our states
     */
    private enum State
    {
        /// <summary>
        /// Default is the zero value m_state holds before Start assigns a state; neither Update nor
        /// OnGUI has a case for it or for Terminated, so those frames draw no dialog.
        /// </summary>
        Default,                        // Default state
        EnterSerialFadeIn,              // Enter Serial: Fade in
        EnterSerial,                    // Enter Serial
        EnterSerialFadeOutQuit,         // Enter Serial: Fade out
        /// <summary>
        /// Entered from the Check button in the serial dialog and left by Update when SerialChecker
        /// reports a response.
        /// </summary>
        WaitForServerResponse,          // Wait for server to check serial
        SerialOK,                       // Serial OK
        EnterSerialFadeOutMain,         // Fade out to beginning
        SerialError,                    // Serial Error
        PhoneActivation,                // Phone activation
        PhoneActivationError,           // Phone activation error
        /// <summary>
        /// Drawn by DrawNewRankDialog; its Continue button leads to FadeOutGameContinuedNewRank.
        /// </summary>
        NewRank,                        // Show new Rank
        DayResultsFadeIn,               // Show the day-result for the last successful day
        /// <summary>
        /// Entered through DayResultsFadeIn from Start and returned to from the save dialogs.
        /// </summary>
        DayResults,                     // Show the day-result for the last successful day
        FadeInMainMenu,                 // Fade main menu in
        MainMenu,                       // The main menu with "Start new game", "Credits", "Load game", "Options", "Quit game"
        /// <summary>
        /// Entered from New Game after the rank, points and day counters have been reset.
        /// </summary>
        NewGameSkipTutorial,            // New game: Skip tutorial?
        Options,                        // Options menu
        Credits,                        // Credits
        LoadGameMain,                   // Load game main screen
        LoadGameError,                  // Load game: Mainscreen: Error
        LoadGameConfirmLoad,            // Load game: Mainscreen: Confirm (confirm)
        LoadGameConfirmDelete,          // Load game: Mainscreen: Confirm (delete)
        SaveGameMain,                   // Save game main screen
        SaveGameError,                  // Save game: Mainscreen: Error
        /// <summary>
        /// Entered from the new-savegame row; a name that already exists leads on to the overwrite
        /// question.
        /// </summary>
        SaveGameEnterFilename,          // Save game: Mainscreen: Enter Filename
        SaveGameConfirmOverwrite,       // Save game: Mainscreen: Overwrite
        SaveGameConfirmDelete,          // Save game: Mainscreen: Confirm (delete)
        FadeOutGameStarted,             // Fade out level
        FadeOutGameLoaded,              // Fade out level
        FadeOutGameContinued,           // Fade out level
        FadeOutGameContinuedNewRank,    // Fade out level
        FadeOutGameQuit,                // Fade out level
        /// <summary>
        /// LoadLevelBegin lasts one Update: it starts the load and moves to LoadLevelWait at once.
        /// </summary>
        LoadLevelBegin,                 // Starts loading the next level
        LoadLevelWait,                  // Shows the Loading-Screen
        LoadLevelComplete,              // Leaving the mainmenu state machine
        DemoScreen,                     // Demo this is the demo screen :-)
        /// <summary>
        /// Reached after the quit fade-outs; Update stops the music and calls Application.Quit.
        /// </summary>
        UserExit,                       // End the program if the user clicked on exit-button
        Terminated                      // Mainmenu is being destroyed
    }
}
