/*
 * Drives the main menu the way the example program does: Host.start loads the first scene and
 * Host.press sends one "OBJECT METHOD [ARG]" line, while the results are read back through
 * Host.find, PlayerPrefs, static fields such as GameManager1 and Engine.quit, and the captured
 * console text. Each test calls start before any press, because press and the helpers look up
 * objects that only exist once a scene is loaded. The engine and those statics are shared
 * process-wide, so the assembly attribute below runs the tests one after another.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the menu, through the example's scenes, pressing as the example does.
public class jobs
{
    /// <summary>
    /// Collects everything printed during one test; press returns only the slice added since it
    /// began, so earlier output cannot satisfy its assertions.
    /// </summary>
    readonly StringWriter console = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own console buffer and a
    /// fresh preference load with no file before start is called.
    /// </summary>
    public jobs()
    {
        Console.SetOut(console);
        PlayerPrefs.Load(null);
    }

    // Starts at the preloading scene; with consent given before, it goes on to the main menu at once.
    void start(bool consent_given = true)
    {
        // 2 is the value the consent tests show after "yes_consent 1", so the preloading scene
        // skips the dialog and moves straight to the main menu.
        if (consent_given)
        {
            PlayerPrefs.SetInt("consent_taken_or_not", 2);
        }
        Host.start();
        // Fails the test if any message sent while the scene was starting found no receiver.
        Assert.DoesNotContain("no receiver", console.ToString());
    }

    // Presses each line as the example does and returns what the console printed meanwhile; no message may lack its receiver.
    string press(params string[] lines)
    {
        // Marks where this batch begins; if 120 characters were already printed, Substring(120)
        // returns only what these presses added.
        int from = console.GetStringBuilder().Length;
        foreach (var line in lines)
        {
            Host.press(line);
        }
        // Checks the whole buffer, not only the new slice, so a missing receiver during start is
        // caught here as well.
        Assert.DoesNotContain("no receiver", console.ToString());
        return console.ToString().Substring(from);
    }

    /// <summary>
    /// activeInHierarchy is false when any parent is inactive; a name with no object makes
    /// Host.find return null, as the first test asserts, and this line then throws.
    /// </summary>
    static bool shown(string name) => Host.find(name).activeInHierarchy;

    static string text(string name) => Host.find(name).GetComponent<Text>().text;

    [Fact]
    public void first_start_writes_the_defaults_and_asks_consent()
    {
        // With no consent stored, start writes the defaults and stops at the dialog, so
        // main_menu_1 has not been created.
        start(consent_given: false);
        Assert.Equal(1, PlayerPrefs.GetInt("consent_taken_or_not"));
        Assert.Equal(10, PlayerPrefs.GetInt("total_coins"));
        Assert.Equal(2, PlayerPrefs.GetInt("grenade_count"));
        Assert.Equal(2, PlayerPrefs.GetInt("medic_pack_count"));
        Assert.Equal(1, PlayerPrefs.GetInt("air_strike_count"));
        Assert.Equal(1, PlayerPrefs.GetInt("levels_unlocked"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("music_value"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("sound_value"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("sen_value"));
        Assert.True(shown("dialog"));
        Assert.Null(Host.find("main_menu_1"));
    }

    [Fact]
    public void consent_loads_the_main_menu_and_is_not_asked_again()
    {
        start(consent_given: false);
        press("preloadingscene yes_consent 1");
        Assert.Equal(2, PlayerPrefs.GetInt("consent_taken_or_not"));
        Assert.True(shown("main_menu_panel"));
        Assert.False(shown("dialog"));

        // A second start reads the stored 2 and opens the main menu without showing the dialog
        // again.
        Host.start();
        Assert.True(shown("main_menu_panel"));
    }

    [Fact]
    public void a_tip_is_shown_from_the_texts()
    {
        start();
        Assert.Contains(text("show_random_texts"), Host.find("show_random_texts").GetComponent<show_random_texts>().texts);
    }

    [Fact]
    public void menu_start_shows_saved_settings_counts_banner_and_returns_to_level_selection()
    {
        // These are set before start so the menu reads them while loading: music 0 selects button
        // 0, sound 0.5 selects button 1, and the flag sends the menu to level selection.
        PlayerPrefs.SetFloat("music_value", 0);
        PlayerPrefs.SetFloat("sound_value", 0.5f);
        PlayerPrefs.SetString("which_country", "Pakistan");
        GameManager1.make_weapon_selection = true;
        start();
        // activeSelf is used because these buttons sit in the settings panel, which is not shown
        // yet, so activeInHierarchy would be false for all of them.
        Assert.Equal(new[] { true, false, false }, new[] { 0, 1, 2 }.Select(i => Host.find("settings_music_btn_" + i).activeSelf));
        Assert.Equal(new[] { false, true, false }, new[] { 0, 1, 2 }.Select(i => Host.find("settings_sound_btn_" + i).activeSelf));
        Assert.False(GameManager1.make_weapon_selection);
        Assert.True(shown("level_selection_panel"));
        Assert.False(shown("main_menu_panel"));
        Assert.False(shown("native_banner"));
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);

        // The counts are read only once the main menu is shown again, and each one matches the
        // default written on first start.
        press("main_menu_1 back_of_level_selection_pressed");
        Assert.Equal(new[] { "10", "2", "2", "1" }, new[] { "total_coins", "grenade_count", "medic_pack_count", "air_strike_count" }.Select(text));
        Assert.Contains("banner loaded and shown", console.ToString());
    }

    [Fact]
    public void consent_in_the_menu_is_saved_and_GDSPR_closes_the_dialog_handed()
    {
        start(consent_given: false);
        // The main menu is loaded directly while consent is still unset, so it shows its own
        // dialog; run_second lets time pass before the dialog is checked.
        SceneManager.LoadScene("main_menu");
        Host.run_second();
        Assert.True(shown("dialog"));
        // The dialog object itself is passed as the argument, and the menu closes the object it is
        // handed.
        press("main_menu_1 GDSPR_OK_Clicked dialog");
        Assert.False(shown("dialog"));
        Assert.Equal(1, PlayerPrefs.GetInt("consent_taken_or_not"));

        SceneManager.LoadScene("main_menu");
        Host.run_second();
        press("main_menu_1 yes_consent 1");
        Assert.False(shown("dialog"));
        Assert.Equal(2, PlayerPrefs.GetInt("consent_taken_or_not"));
    }

    [Fact]
    public void play_shows_level_selection_with_click_and_banner()
    {
        start();
        // Time is advanced once before pressing, so the asserted output comes from the press and
        // not from anything started by the scene.
        Host.run_second();
        var printed = press("main_menu_1 play_btn_presssed");
        Assert.True(shown("level_selection_panel"));
        Assert.False(shown("main_menu_panel"));
        Assert.False(shown("anim_0"));
        Assert.Contains("play click", printed);
        Assert.Contains("banner loaded and shown", printed);
    }

    [Fact]
    public void settings_and_back_and_back_from_level_selection()
    {
        start();
        press("main_menu_1 setting_btn_pressed");
        Assert.True(shown("setting_menu_panel"));
        Assert.False(shown("main_menu_panel"));
        // Passing press straight to Contains tests only the output of this single back press.
        Assert.Contains("play back", press("main_menu_1 back_of_setting_panel"));
        Assert.False(shown("setting_menu_panel"));
        Assert.True(shown("main_menu_panel"));
        press("main_menu_1 play_btn_presssed");
        Assert.Contains("play back", press("main_menu_1 back_of_level_selection_pressed"));
        Assert.False(shown("level_selection_panel"));
        Assert.True(shown("main_menu_panel"));
    }

    [Fact]
    public void a_level_pressed_is_kept_and_character_selection_shown()
    {
        start();
        press("main_menu_1 play_btn_presssed", "main_menu_1 level_btn_pressed 3");
        Assert.Equal(3, GameManager.level_no);
        Assert.True(shown("character_Selection"));
        Assert.False(shown("level_selection_panel"));
    }

    [Fact]
    public void music_and_sound_levels_are_saved_and_heard()
    {
        start();
        var printed = press("main_menu_1 setting_btn_pressed", "main_menu_1 music_clicked 0.5", "main_menu_1 sound_clicked 0");
        // A music level of 0.5 shows only the middle button; a sound level of 0 shows only the
        // first.
        Assert.Equal(new[] { false, true, false }, new[] { 0, 1, 2 }.Select(i => shown("settings_music_btn_" + i)));
        Assert.Equal(new[] { true, false, false }, new[] { 0, 1, 2 }.Select(i => shown("settings_sound_btn_" + i)));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("music_value"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("sound_value"));
        Assert.Equal(0.5f, GameManager1.music_volume);
        Assert.Equal(0f, GameManager1.sound_volume);
        Assert.Contains("music volume 0.5", printed);
        Assert.Contains("play back at volume 0", press("main_menu_1 back_of_setting_panel"));
    }

    [Fact]
    public void mute_toggles_save_zero_or_one_and_swap_the_button_sprite()
    {
        start();
        // Passing the button object makes music_clicked toggle mute: the level goes from 1 to 0
        // and back to 1, and the sprite follows it.
        press("main_menu_1 setting_btn_pressed", "main_menu_1 music_clicked music_btn");
        Assert.Equal(0f, PlayerPrefs.GetFloat("music_value"));
        Assert.Equal(0f, GameManager1.music_volume);
        Assert.Equal("music_btn_off", Host.find("music_btn").GetComponent<Image>().sprite.name);
        press("main_menu_1 music_clicked music_btn");
        Assert.Equal(1f, PlayerPrefs.GetFloat("music_value"));
        Assert.Equal("music_btn_on", Host.find("music_btn").GetComponent<Image>().sprite.name);
        press("main_menu_1 sound_clicked sound_btn");
        Assert.Equal(0f, PlayerPrefs.GetFloat("sound_value"));
        Assert.Equal("sound_btn_off", Host.find("sound_btn").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void missions_unlock_by_levels_unlocked_on_each_showing()
    {
        start();
        press("main_menu_1 play_btn_presssed");
        Assert.True(shown("mission_unlocked_0"));
        Assert.True(shown("mission_locked_1"));
        Assert.False(shown("mission_unlocked_1"));

        // Level selection reads levels_unlocked again each time it is shown, so a change made
        // between two showings changes which missions are unlocked.
        PlayerPrefs.SetInt("levels_unlocked", 35);
        press("main_menu_1 back_of_level_selection_pressed", "main_menu_1 play_btn_presssed");
        Assert.True(shown("mission_unlocked_1"));
        Assert.False(shown("mission_locked_1"));
    }

    [Fact]
    public void the_store_and_nec_panel_bring_back_the_panel_they_were_opened_from()
    {
        start();
        press("main_menu_1 play_btn_presssed", "main_menu_1 store_open");
        Assert.True(shown("store_panel"));
        Assert.False(shown("level_selection_panel"));
        press("store_panel ok_pressed");
        Assert.False(shown("store_panel"));
        Assert.True(shown("level_selection_panel"));

        // The nec panel is opened from the main menu, and the store opened from it returns to
        // nec_panel, not to the main menu.
        press("main_menu_1 back_of_level_selection_pressed", "main_menu_1 nec_open");
        Assert.True(shown("nec_panel"));
        Assert.False(shown("main_menu_panel"));
        press("main_menu_1 store_open", "store_panel ok_pressed");
        Assert.True(shown("nec_panel"));
        press("nec_panel ok_pressed");
        Assert.False(shown("nec_panel"));
        Assert.True(shown("main_menu_panel"));
    }

    [Fact]
    public void store_shows_the_packs_and_billing_answers_unpaid()
    {
        start();
        press("main_menu_1 store_open");
        var store = Host.find("store_panel").GetComponent<nec_selection>();
        // Each pack's coin text is its coins_count written as text, and each price text equals the
        // matching buy_prices entry.
        Assert.Equal(store.coins_count.Select(c => c.ToString()), store.pack_coins_text_fields.Select(t => t.text));
        Assert.Equal(store.buy_prices, store.pack_price_text_fields.Select(t => t.text));
        var printed = press("store_panel buy_coins_pack_one", "store_panel buy_coins_pack_two", "store_panel buy_coins_pack_three",
            "store_panel buy_coins_pack_fourth", "store_panel buy_coins_pack_fifth", "store_panel remove_ads", "store_panel ok_pressed", "main_menu_1 remove_adds");
        foreach (var product in new[] { "cash_pack_1", "cash_pack_2", "cash_pack_3", "cash_pack_4", "cash_pack_5", "remove_ads" })
        {
            Assert.Contains(product + " refused, unpaid", printed);
        }
        // remove_ads is refused twice: once from the store panel and once through the main menu's
        // remove_adds.
        Assert.Equal(2, printed.Split("remove_ads refused").Length - 1);
        // Each of the six purchase presses on the store panel plays the buy click once; the main
        // menu's remove_adds adds none.
        Assert.Equal(6, printed.Split("play buy").Length - 1);
        // Purchaser.refuse hands nothing back, so coins stay at the default 10 both in preferences
        // and on screen.
        Assert.Equal(10, PlayerPrefs.GetInt("total_coins"));
        Assert.Equal("10", text("total_coins"));
    }

    [Fact]
    public void share_opens_a_mail_with_the_game_link()
    {
        start();
        var printed = press("main_menu_1 share_game");
        Assert.Contains("OpenURL mailto:?subject=", printed);
        // The game link appears inside the mail URL escaped with Uri.EscapeDataString.
        Assert.Contains(Uri.EscapeDataString(links.rate_us_link), printed);
    }

    [Fact]
    public void links_open_their_urls_and_rate_us_is_remembered()
    {
        start();
        var printed = press("main_menu_1 privacy", "main_menu_1 Fb_open", "main_menu_1 rate_us_btn_pressed", "main_menu_1 more_game_pressed", "main_menu_1 more_game_1");
        foreach (var link in new[] { links.privacy_link, links.fb_link, links.rate_us_link, links.more_games_link, links.more_games_link1 })
        {
            // The trailing newline keeps a link from matching as the prefix of a longer one.
            Assert.Contains("OpenURL " + link + "\n", printed);
        }
        Assert.Equal(1, PlayerPrefs.GetInt("rate_us_pressed"));
    }

    [Fact]
    public void exit_asks_to_rate_and_quits_on_no()
    {
        start();
        press("main_menu_1 exit");
        Assert.True(shown("rate_us_panel"));
        // Answering 1 hides only want_to_rate; the rate panel stays up and the game keeps running.
        press("main_menu_1 yes_or_no 1");
        Assert.False(shown("want_to_rate"));
        Assert.True(shown("rate_us_panel"));
        Assert.False(Engine.quit);
        // Answering 0 stores 0 in yes_no_rate_us and sets Engine.quit.
        press("main_menu_1 yes_or_no 0");
        Assert.Equal(0, PlayerPrefs.GetInt("yes_no_rate_us"));
        Assert.True(Engine.quit);
    }

    [Theory]
    [InlineData(2, 0, true)]
    [InlineData(3, 0, false)]
    [InlineData(3, 1, true)]
    public void exit_rate_asks_only_players_who_have_not_rated_and_passed_two_levels(int levels_unlocked, int rate_us_pressed, bool quits)
    {
        // The three cases: 2 levels and not rated quits; 3 levels and not rated shows the rate
        // panel; 3 levels and already rated quits.
        PlayerPrefs.SetInt("levels_unlocked", levels_unlocked);
        PlayerPrefs.SetInt("rate_us_pressed", rate_us_pressed);
        start();
        press("main_menu_1 exit_rate");
        Assert.Equal(quits, Engine.quit);
        Assert.Equal(!quits, shown("rate_us_panel"));
    }

    [Fact]
    public void sliders_save_clamped_values()
    {
        start();
        // A drag to 2 is saved as 1, the top of the range.
        press("main_menu_1 setting_btn_pressed", "music_value drag 2");
        Assert.Equal(1f, PlayerPrefs.GetFloat("music_value"));
        // This second slider also writes music_value and the shared music volume.
        press("music_senstivity_value drag 0.3");
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("music_value"));
        Assert.Equal(0.3f, GameManager1.music_volume);
        // A drag to 0 is raised to 0.1, and the slider itself is moved to that value.
        press("sensitivity_value drag 0");
        Assert.Equal(0.1f, PlayerPrefs.GetFloat("sen_value"));
        Assert.Equal(0.1f, MouseLook.sensitivity);
        Assert.Equal(0.1f, Host.find("sensitivity_value").GetComponent<Slider>().value);
    }

    [Fact]
    public void each_showing_of_more_games_shows_the_next_game()
    {
        start();
        // Exactly one of the first two game panels is shown; showing the main menu again swaps
        // which one.
        bool first = shown("games_panels_0");
        Assert.NotEqual(first, shown("games_panels_1"));
        press("main_menu_1 setting_btn_pressed", "main_menu_1 back_of_setting_panel");
        Assert.NotEqual(first, shown("games_panels_0"));
        Assert.Equal(first, shown("games_panels_1"));
    }

    [Fact]
    public void an_item_shows_its_price()
    {
        start();
        // The item label shows its price as plain text.
        Assert.Equal("500", text("text_label"));
    }
}
