/*
 * Entry scene that seeds missing PlayerPrefs defaults, then either shows the consent dialog or
 * starts loading the main menu. The consent flag stays 1 until yes_consent stores 2, so later
 * launches skip the dialog and load at once. main_menu_1 reads these same keys.
 */
using UnityEngine;

public class preloadingscene : MonoBehaviour {
	public GameObject loading_panel;
    public GameObject dialog;
    // Use this for initialization
    void Start () {
		// Must come before the consent check: on first launch it creates the key as 1, which is
		// the value that shows the dialog.
		set_player_prefs();
        if (PlayerPrefs.GetInt("consent_taken_or_not") == 1)
        {
            dialog.SetActive(true);
        }
        else
        {
            dialog.SetActive(false);
            start_loading(); 
        }
	}

    /// <summary>
    /// temp is ignored; storing 2 hides the dialog here and in the main menu on later launches.
    /// </summary>
    public void yes_consent(int temp)
    {
        PlayerPrefs.SetInt("consent_taken_or_not", 2);
        dialog.SetActive(false);
        start_loading();
    }

    public void start_loading()
    {
        loading_panel.SetActive(true);
        // Passes the scene name as the message argument; the loading panel's receiver does the
        // actual load.
        loading_panel.SendMessage("start_loading","main_menu");
    }

    /// <summary>
    /// Each key is written only when absent, so existing progress and settings are kept.
    /// </summary>
    public void set_player_prefs()
	{
        if(!PlayerPrefs.HasKey("consent_taken_or_not"))
        {
            PlayerPrefs.SetInt("consent_taken_or_not", 1);
        }

        if (!PlayerPrefs.HasKey("which_country"))
        {
            PlayerPrefs.SetString("which_country", string.Empty);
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

        if (!PlayerPrefs.HasKey("yes_no_rate_us"))
        {
            PlayerPrefs.SetInt("yes_no_rate_us", 1);
        }

        if (!PlayerPrefs.HasKey("music_value"))
        {
            PlayerPrefs.SetFloat("music_value", 1);
            GameManager1.sound_volume = 1;
        }

        if (!PlayerPrefs.HasKey("sound_value"))
        {
            PlayerPrefs.SetFloat("sound_value", 1);
            GameManager1.music_volume = 1;
        }

        if (!PlayerPrefs.HasKey("levels_unlocked"))
        {
            PlayerPrefs.SetInt("levels_unlocked", 1);
        }

        // The one value written on every run, replacing whatever was stored.
        PlayerPrefs.SetString("like_game", "yes");

    }
}
