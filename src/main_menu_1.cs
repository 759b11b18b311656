/*
 * Runs the main menu scene. On start it seeds missing PlayerPrefs defaults and shows the consent
 * dialog until consent is given. It also restores the music and sound tick marks from the stored
 * volumes, and jumps straight to level selection when a GameManager1 flag asks for it. Button
 * handlers then swap which panel GameObject is active, usually sending screen_change to
 * banner_panel and a click or back sound to the main camera. Volumes are kept in both PlayerPrefs
 * and GameManager1 static fields, ad and purchase requests go by message to an object tagged
 * ads_obj, and exit goes through a rate-us pop-up before quitting.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class main_menu_1 : MonoBehaviour
{
    /// <summary>
    /// Consent dialog, shown while the stored consent flag is 1 and hidden for good once
    /// yes_consent stores 2.
    /// </summary>
    public GameObject dialog;
    /// <summary>
    /// Static, so other scripts can read it; Awake overwrites it on every scene load with the
    /// inspector value can_ignore_country.
    /// </summary>
    public static bool ignore_country = false;
    public bool can_ignore_country = false;

    /// <summary>
    /// Hidden by check_for_native when the stored country matches its check and ignore_country is
    /// false; otherwise left as the scene sets it.
    /// </summary>
    public GameObject native_banner;
    public Sprite[] header_player_sprites;

    public GameObject banner_panel;

    //mission no tobe selected
    public static int mission_no;

    /// <summary>
    /// Toggle state for music_clicked(GameObject); it is not read from PlayerPrefs, so it starts
    /// false on every load and the first press in a session writes 0.
    /// </summary>
    private bool isMusicMute;
    private bool isSoundMute;

    public GameObject main_menu_panel;
    public GameObject setting_menu_panel;
    public GameObject level_selection_panel;
    public GameObject character_Selection;
    public GameObject character_upgrade_panel;
    public GameObject rate_us_panel;
    public GameObject store_panel;
    public GameObject nec_panel;

    private int level_no;
    /// <summary>
    /// Receives ad and purchase requests by SendMessage; it stays null when no object has the tag,
    /// and each user checks for null first.
    /// </summary>
    private GameObject ads_obj;

    public GameObject[] anim;
    bool once;

    public GameObject want_to_rate;

    /// <summary>
    /// Music tick objects indexed 0, 1 and 2 for a stored volume of 0, exactly 0.5, or anything
    /// else, so the array needs at least three entries.
    /// </summary>
    public GameObject[] settings_music_btn;
    /// <summary>
    /// Sound tick objects, indexed the same way as settings_music_btn from sound_value.
    /// </summary>
    public GameObject[] settings_sound_btn;

    Color default_color;
    /// <summary>
    /// Runs before Start, so ignore_country is set before check_for_native reads it, and the
    /// game-end flag is cleared each time the menu loads.
    /// </summary>
    private void Awake()
    {
        ignore_country = can_ignore_country;
        game_data.is_game_end = false;
    }

    // Use this for initialization
    void Start()
    {
        // Must come first: on a fresh install the consent key is missing, GetInt would return 0
        // and hide the dialog, and seeding it as 1 makes the dialog appear.
        set_player_prefs();

        banner_panel.SetActive(true);
        banner_panel.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        if (PlayerPrefs.GetInt("consent_taken_or_not") == 1)
        {
            dialog.SetActive(true);
        }
        else
        {
            dialog.SetActive(false);
        }

        //settings work
        if (PlayerPrefs.GetFloat("music_value") == 0)
        {
            // Exact float compares: a stored 0 picks tick 0 and exactly 0.5 picks tick 1, while
            // any other value, such as 1 or a slider value like 0.3, falls through to tick 2.
            setting_music_tik_on_off(0);
        }
        else if (PlayerPrefs.GetFloat("music_value") == 0.5f)
        {
            setting_music_tik_on_off(1);
        }
        else
        {
            setting_music_tik_on_off(2);
        }

        // Same mapping for sound_value, so a stored 1 activates settings_sound_btn[2].
        if (PlayerPrefs.GetFloat("sound_value") == 0)
        {
            setting_sound_tik_on_off(0);
        }
        else if (PlayerPrefs.GetFloat("sound_value") == 0.5f)
        {
            setting_sound_tik_on_off(1);
        }
        else
        {
            setting_sound_tik_on_off(2);
        }

        // When either flag was set before this scene loaded, the menu opens on level selection;
        // clearing the flag makes the next load show the main panel again.
        if (GameManager1.make_weapon_selection)
        {
            GameManager1.make_weapon_selection = false;
            main_menu_panel.SetActive(false);
            level_selection_panel.SetActive(true);
        }

        if (GameManager1.make_character_selection)
        {
            GameManager1.make_character_selection = false;
            main_menu_panel.SetActive(false);
            level_selection_panel.SetActive(true);
        }

        // Looked up once here; remove_adds repeats the lookup later if this finds nothing.
        if (GameObject.FindGameObjectWithTag("ads_obj") != null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.orientation = ScreenOrientation.LandscapeLeft;


        // Refreshes every show_values display a second time, after the refresh at the end of
        // set_player_prefs.
        show_values[] all_assigner_scripts = FindObjectsOfType(typeof(show_values)) as show_values[];
        foreach (show_values each in all_assigner_scripts)
        {
            each.show();
        }

        // Needs a Fb_custom_banner component on ads_obj; when it reports a loaded banner, any
        // custom banner objects found by tag are closed before Show_Banner runs.
        if ((ads_obj != null) && (ads_obj.GetComponent<Fb_custom_banner>().is_loaded_fb_custom_banner))
        {
            if (GameObject.FindGameObjectWithTag("custom_banner") != null)
            {
                GameObject.FindGameObjectWithTag("custom_banner").SendMessage("close_btn_banner");
            }

            if (GameObject.FindGameObjectWithTag("custom_banner_timer") != null)
            {
                GameObject.FindGameObjectWithTag("custom_banner_timer").SendMessage("close_btn_banner");
            }
        }
        // Delayed by one second through Invoke; the banner coroutine check starts at once.
        Invoke("Show_Banner", 1);
        StartCoroutine("check_for_native");
    }

    /// <summary>
    /// Also called directly by play_btn_presssed; it only sends the request when ads_obj exists and
    /// read_date.dev_release is true.
    /// </summary>
    void Show_Banner()
    {
        if (ads_obj != null)
        {
            if (read_date.dev_release)
            {
                ads_obj.SendMessage("show_fb_custom_banner");
            }
        }
    }

    void Hide_Banner()
    {
        if (ads_obj != null)
        {
            ads_obj.SendMessage("dispose_custom_banner");
        }
    }

    IEnumerator check_for_native()
    {
        // Resumes two frames after Start before reading the stored country.
        yield return null;  yield return null;

        // The native banner is hidden only when the country matches and ignore_country is false.
        if (PlayerPrefs.GetString("which_country") == "Pakistan")
        {
            if (!ignore_country)
            {
                native_banner.SetActive(false);
            }
        }
    }

    /// <summary>
    /// temp is ignored; storing 2 means Start, which shows the dialog only for 1, keeps it hidden
    /// on later loads.
    /// </summary>
    public void yes_consent(int temp)
    {
        PlayerPrefs.SetInt("consent_taken_or_not", 2);
        dialog.SetActive(false);
    }

    /// <summary>
    /// play button
    /// </summary>
    public void play_btn_presssed()
    {
        // Requests the banner again on every press, then hides the decorative anim objects as the
        // menu leaves the main panel.
        Show_Banner();
        banner_panel.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        main_menu_panel.SetActive(false);
        level_selection_panel.SetActive(true);
        Camera.main.SendMessage("Click");

        if (anim.Length > 0)
        {
            for (int i = 0; i < anim.Length; i++)
            {
                anim[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// setting button
    /// </summary>
    public void setting_btn_pressed()
    {
        banner_panel.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        main_menu_panel.SetActive(false);
        setting_menu_panel.SetActive(true);
        Camera.main.SendMessage("Click");

        if (anim.Length > 0)
        {
            for (int i = 0; i < anim.Length; i++)
            {
                anim[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// back button of setting panel
    /// </summary>
    public void back_of_setting_panel()
    {
        banner_panel.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        setting_menu_panel.SetActive(false);
        main_menu_panel.SetActive(true);
        Camera.main.SendMessage("back_sound");
    }

    /// <summary>
    /// back button of level selection panel
    /// </summary>
    public void back_of_level_selection_pressed()
    {
        banner_panel.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        level_selection_panel.SetActive(false);
        main_menu_panel.SetActive(true);
        Camera.main.SendMessage("back_sound");
    }

    /// <summary>
    /// all mission button handler tomake mission with selected level
    /// </summary>
    /// <param name="level_no_pressed"></param>
    public void level_btn_pressed(int level_no_pressed)
    {
        // Stores the level in the static GameManager.level_no so a later scene can read the
        // choice, then moves on to character selection.
        level_no = level_no_pressed;
        GameManager.level_no = level_no;
        banner_panel.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        level_selection_panel.SetActive(false);
        character_Selection.SetActive(true);
        Camera.main.SendMessage("Click");
    }

    /// <summary>
    /// for setting mucic on/off
    /// </summary>
    /// <param name="button_clicked"></param>
    public void music_clicked(GameObject button_clicked)
    {
        // Flips only between 0 and 1 in both PlayerPrefs and GameManager1; the float overload
        // below can also store 0.5.
        if (!isMusicMute)
        {
            Camera.main.SendMessage("Click");
            isMusicMute = true;
            PlayerPrefs.SetFloat("music_value", 0f);
            GameManager1.music_volume = 0f;
        }
        else
        {
            Camera.main.SendMessage("Click");
            isMusicMute = false;
            PlayerPrefs.SetFloat("music_value", 1f);
            GameManager1.music_volume = 1f;
        }
        // SendMessage requires a receiver by default, so the button must have a sprite_swap method
        // or Unity logs an error.
        button_clicked.SendMessage("sprite_swap");
    }

    /// <summary>
    /// for setting sound on/off
    /// </summary>
    /// <param name="sound_btnClicked"></param>
    public void sound_clicked(GameObject sound_btnClicked)
    {
        if (!isSoundMute)
        {
            Camera.main.SendMessage("Click");
            isSoundMute = true;
            PlayerPrefs.SetFloat("sound_value", 0f);
            GameManager1.sound_volume = 0f;
        }
        else
        {
            Camera.main.SendMessage("Click");
            isSoundMute = false;
            PlayerPrefs.SetFloat("sound_value", 1f);
            GameManager1.sound_volume = 1f;
        }
        // The sound button must likewise implement sprite_swap2.
        sound_btnClicked.SendMessage("sprite_swap2");
    }

    /// <summary>
    /// for settig music value new
    /// </summary>
    /// <param name="value"></param>
    public void music_clicked(float value)
    {

        // Uses the same mapping as Start (0, 0.5, anything else to ticks 0, 1, 2), then saves the
        // value and pushes it to GameManager1, so playback and the next Start agree.
        if (value == 0)
        {
            setting_music_tik_on_off(0);
            isMusicMute = false;
        }
        else if (value == 0.5f)
        {
            setting_music_tik_on_off(1);
        }
        else
        {
            setting_music_tik_on_off(2);
        }

        Camera.main.SendMessage("Click");
        PlayerPrefs.SetFloat("music_value", value);
        GameManager1.music_volume = value;
    }

    /// <summary>
    /// for settig sound value new
    /// </summary>
    /// <param name="value"></param>
    public void sound_clicked(float value)
    {

        // Sound counterpart of the float music handler; it writes sound_value and
        // GameManager1.sound_volume.
        if (value == 0)
        {
            setting_sound_tik_on_off(0);
            isSoundMute = false;
        }
        else if (value == 0.5f)
        {
            setting_sound_tik_on_off(1);
        }
        else
        {
            setting_sound_tik_on_off(2);
        }

        Camera.main.SendMessage("Click");
        PlayerPrefs.SetFloat("sound_value", value);
        GameManager1.sound_volume = value;
    }

    /// <summary>
    /// Hides every music tick, then shows one; a num outside 0 to Length-1 throws
    /// IndexOutOfRangeException.
    /// </summary>
    void setting_music_tik_on_off(int num)
    {
        for (int i = 0; i < settings_music_btn.Length; i++)
        {
            settings_music_btn[i].SetActive(false);
        }
        settings_music_btn[num].SetActive(true);
    }

    /// <summary>
    /// Same as the music version, over settings_sound_btn.
    /// </summary>
    void setting_sound_tik_on_off(int num)
    {
        for (int i = 0; i < settings_sound_btn.Length; i++)
        {
            settings_sound_btn[i].SetActive(false);
        }
        settings_sound_btn[num].SetActive(true);
    }


    /// <summary>
    /// open the store
    /// </summary>
    public void store_open()
    {
        // Activated first because FindGameObjectWithTag only finds active objects, so the
        // store-tagged object must be active before it is told where to return.
        store_panel.SetActive(true);
        // Each active panel is recorded and then hidden; set_prev_panel overwrites, so if several
        // were active the last one checked, nec_panel, wins.
        if (main_menu_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("set_prev_panel", main_menu_panel);
            main_menu_panel.SetActive(false);
        }

        if (setting_menu_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("set_prev_panel", setting_menu_panel);
            setting_menu_panel.SetActive(false);
        }

        if (level_selection_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("set_prev_panel", level_selection_panel);
            level_selection_panel.SetActive(false);
        }

        if (character_Selection.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("set_prev_panel", character_Selection);
            character_Selection.SetActive(false);
        }


        if (nec_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("set_prev_panel", nec_panel);
            nec_panel.SetActive(false);
        }

        Camera.main.SendMessage("Click");
    }

    /// <summary>
    /// Always records the main menu as the return panel by sending set_prev_panel to nec_panel,
    /// whose receiver must handle that message.
    /// </summary>
    public void nec_open()
    {
        nec_panel.SetActive(true);
        nec_panel.SendMessage("set_prev_panel", main_menu_panel);
        main_menu_panel.SetActive(false);
        Camera.main.SendMessage("Click");
    }

    public void show_ads()
    {
        if (ads_obj != null)
        {
        }
    }

    public void share_game()
    {
        Camera.main.SendMessage("Click");
        // FindObjectOfType returns null when no Share exists, and the next call then throws
        // NullReferenceException.
        Share share = FindObjectOfType(typeof(Share)) as Share;
        share.share_game();
    }

    public void privacy()
    {
        Camera.main.SendMessage("Click");
        Application.OpenURL(links.privacy_link);
    }

    /// <summary>
    /// Repeats the tag lookup because ads_obj may not have existed when Start ran; with no ads
    /// object the request is dropped.
    /// </summary>
    public void remove_adds()
    {
        Camera.main.SendMessage("Click");
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }

        if (ads_obj != null)
        {
            ads_obj.SendMessage("buy_remove_ads");
        }
    }

    public void Fb_open()
    {
        Camera.main.SendMessage("Click");
        Application.OpenURL(links.fb_link);
    }

    /// <summary>
    /// Opens the rate-us panel instead of quitting.
    /// </summary>
    public void exit()
    {
        rate_us_panel.SetActive(true);
        Camera.main.SendMessage("Click");
    }

    public void rate_us_btn_pressed()
    {
        // Once stored as 1, exit_rate quits directly from then on.
        PlayerPrefs.SetInt("rate_us_pressed", 1);
        Application.OpenURL(links.rate_us_link);
        Camera.main.SendMessage("Click");
    }

    public void more_game_pressed()
    {
        Application.OpenURL(links.more_games_link);
        Camera.main.SendMessage("Click");
    }

    public void more_game_1()
    {
        Application.OpenURL(links.more_games_link1);
        Camera.main.SendMessage("Click");
    }
    public void show_pop_up()
    {
        rate_us_panel.SetActive(true);
    }

    public void quit()
    {
        Application.Quit();
    }

    //exit pop up panel via back button and panel via exit button
    public void exit_rate()
    {
        //if rate us button is not pressed earlier
        if (PlayerPrefs.GetInt("rate_us_pressed", 0) == 0)
        {
            // Reached only when rate us was never pressed: 3 or more unlocked levels show the
            // pop-up, while 2 or fewer quit at once.
            if (PlayerPrefs.GetInt("levels_unlocked") > 2)
            {
                show_pop_up();
            }
            else
            {
                Application.Quit();
            }
        }
        else
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// 1 stores a yes and shows the rate panel, 0 stores a no and quits, and any other value does
    /// nothing.
    /// </summary>
    public void yes_or_no(int answer)
    {
        if (answer == 1)
        {
            want_to_rate.SetActive(false);
            PlayerPrefs.SetInt("yes_no_rate_us", 1);
            show_pop_up();
        }
        else if (answer == 0)
        {
            want_to_rate.SetActive(false);
            PlayerPrefs.SetInt("yes_no_rate_us", 0);
            Application.Quit();
        }
    }

    /// <summary>
    /// Writes each key only when it is missing, so stored progress, coins and settings are never
    /// overwritten.
    /// </summary>
    void set_player_prefs()
    {
        if (!PlayerPrefs.HasKey("levels_unlocked"))
        {
            PlayerPrefs.SetInt("levels_unlocked", 1);
        }

        if (!PlayerPrefs.HasKey("consent_taken_or_not"))
        {
            PlayerPrefs.SetInt("consent_taken_or_not", 1);
        }

        if (!PlayerPrefs.HasKey("which_country"))
        {
            PlayerPrefs.GetString("which_country", string.Empty);
        }

        if (!PlayerPrefs.HasKey("sen_value"))
        {
            PlayerPrefs.SetFloat("sen_value", 0.5f);
        }

        if (!PlayerPrefs.HasKey("Playing_first_time"))
        {
            PlayerPrefs.SetInt("Playing_first_time", 1);
        }

        if (!PlayerPrefs.HasKey("total_coins"))
        {
            PlayerPrefs.SetInt("total_coins", 10);
        }

        if (!PlayerPrefs.HasKey("air_strike_count"))
        {
            PlayerPrefs.SetInt("air_strike_count", 1);
        }

        if (!PlayerPrefs.HasKey("medic_pack_count"))
        {
            PlayerPrefs.SetInt("medic_pack_count", 2);
        }

        if (!PlayerPrefs.HasKey("grenade_count"))
        {
            PlayerPrefs.SetInt("grenade_count", 2);
        }

        if (!PlayerPrefs.HasKey("tut"))
        {
            PlayerPrefs.SetInt("tut", 0);
        }

        if (!PlayerPrefs.HasKey("rate_us_pressed"))
        {
            PlayerPrefs.SetInt("rate_us_pressed", 0);
        }

        if (!PlayerPrefs.HasKey("music_value"))
        {
            PlayerPrefs.SetFloat("music_value", 1);
        }

        if (!PlayerPrefs.HasKey("sound_value"))
        {
            PlayerPrefs.SetFloat("sound_value", 1);
        }

        // Refreshes the show_values displays so they show any defaults just seeded.
        show_values[] all_assigner_scripts = FindObjectsOfType(typeof(show_values)) as show_values[];
        foreach (show_values each in all_assigner_scripts)
        {
            each.show();
        }

    }

    /// <summary>
    /// Hides whichever dialog object the button passes in.
    /// </summary>
    public void GDSPR_OK_Clicked(GameObject Pr_Dialog)
    {
        Pr_Dialog.SetActive(false);
    }
}
