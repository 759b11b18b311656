/*
 * Drives the stub engine for the example program. start registers the two scene builders in build
 * order, queues the preloading scene and runs one simulated second, so the queued load happens
 * inside the first Frame. press finds the named scene object and either drags its slider or calls
 * a matching public method through reflection, then runs another second so that Start, Update,
 * Invoke and coroutine work set off by the call is done before screen reports. The builder methods
 * create every object through obj, so each lands in Engine.objects, and they wire script fields by
 * hand; they run while Engine.building is set, so no Awake or OnEnable fires until the build ends.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// Plays the host's part: builds the scenes as Unity would from their scene files, runs the frames and presses the buttons.
public static class Host
{
    public static void start()
    {
        // Cleared so the frame loops here and in the program run again even after an earlier
        // Application.Quit set it.
        Engine.quit = false;
        // List position is the build index that GetActiveScene reports, so preloading is scene 0
        // and main_menu is scene 1.
        Engine.scenes = new() { ("preloading", preloading), ("main_menu", main_menu) };
        // Only records next_scene; the objects are built at the start of the first Frame inside
        // run_second.
        SceneManager.LoadScene("preloading");
        run_second();
    }

    public static void run_second()
    {
        // One second is ten frames. For example, an Invoke of 0.5 s made in the first frame is due
        // five frames later and fires within this call, but one of 2 s is due twenty frames on and
        // fires only during a later press.
        for (int i = 0; i < Engine.frames_per_second && !Engine.quit; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// First match in creation order, or null. Inactive objects count too, so a button on a hidden
    /// panel can still be pressed.
    /// </summary>
    public static GameObject find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    // "OBJECT METHOD [ARG]": the button whose On Click calls METHOD on a script of OBJECT; "OBJECT drag VALUE": its slider dragged.
    public static void press(string line)
    {
        // words[0] is the object and words[1] the method or "drag"; words[2], if present, is the
        // argument. Repeated spaces are dropped, and words past the third are ignored.
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var target = find(words[0]);
        string arg = words.Length > 2 ? words[2] : null;
        if (target == null)
        {
            Console.WriteLine("no object " + words[0]);
        }
        else if (words[1] == "drag")
        {
            // The value is parsed with the invariant culture, so "0.5" is read the same under any
            // locale. The stub Slider fires nothing by itself, so the change is announced by
            // messaging every script on the object.
            target.GetComponent<Slider>().value = float.Parse(arg, CultureInfo.InvariantCulture);
            target.SendMessage("on_slider_change");
        }
        else
        {
            // Pairs each public method named words[1] on each script with its converted argument.
            // The first pair whose parameter count fits wins: with no argument, a parameterless
            // method; with one, a one-parameter method whose conversion is not null. For "OBJECT M
            // 3", M(int) gets 3, while M(GameObject) is skipped unless an object named "3" exists.
            var call = target.GetComponents<MonoBehaviour>()
                .SelectMany(s => s.GetType().GetMethods().Where(m => m.Name == words[1]).Select(m => (script: s, method: m, value: value_for(m, arg))))
                .FirstOrDefault(c => c.method.GetParameters().Length == (arg == null ? 0 : 1) && (arg == null || c.value != null));
            // FirstOrDefault on a tuple gives the default tuple when nothing fits, so method is
            // null in that case.
            if (call.method == null)
            {
                Console.WriteLine("no button calls " + words[1] + " on " + words[0]);
                return;
            }
            // The single converted argument is passed in a one-element array; a parameterless
            // method gets null instead.
            call.method.Invoke(call.script, arg == null ? null : new[] { call.value });
        }
        // Also reached when the object was not found, so a second still passes then; only the
        // no-method case returns without running frames.
        run_second();
    }

    // A number, a word, or the name of another scene object for a GameObject parameter; null where ARG does not fit.
    static object value_for(System.Reflection.MethodInfo method, string arg)
    {
        // Gives null when there is no argument or the method does not take exactly one parameter,
        // which makes press skip that method.
        var parameters = method.GetParameters();
        if (arg == null || parameters.Length != 1)
        {
            return null;
        }
        if (parameters[0].ParameterType == typeof(GameObject))
        {
            // For a GameObject parameter the argument names a scene object; if none has that name,
            // the null result rules this method out.
            return find(arg);
        }
        try
        {
            // Converts text to the parameter type with the invariant culture, for example "3" to
            // int 3 or "0.25" to float 0.25; a string parameter gets the argument as it is.
            return Convert.ChangeType(arg, parameters[0].ParameterType, CultureInfo.InvariantCulture);
        }
        catch (FormatException)
        {
            // Text that cannot be parsed, such as "abc" for an int, gives null, so another
            // overload of the same name can still be chosen.
            return null;
        }
    }

    // What is on screen: the active objects, the text of each active Text, the value of each active Slider and the sprite of each active Image.
    public static string screen()
    {
        // Objects under an inactive parent are left out through activeInHierarchy, even when their
        // own flag is on.
        var active = Engine.objects.Where(o => o.activeInHierarchy).ToList();
        // Adds one indented line per active object that carries a T, showing that object's first
        // T.
        string each<T>(Func<T, string> show) => string.Concat(active.Where(o => o.GetComponent<T>() != null).Select(o => $"\n  {o.name}: {show(o.GetComponent<T>())}"));
        // Lists the names first, then all Texts, all Sliders and all Images, each group in
        // creation order.
        return "[screen] " + string.Join(", ", active.Select(o => o.name))
            + each<Text>(t => t.text) + each<Slider>(s => s.value.ToString(CultureInfo.InvariantCulture)) + each<Image>(i => i.sprite.name);
    }

    static GameObject obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        // Creating the GameObject registers it in Engine.objects, which is how find, screen and
        // the engine see it.
        var made = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            made.transform.SetParent(parent.transform);
        }
        // While a scene is being built, SetActive wakes nothing; the load wakes every active
        // object once the builder returns.
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// Names get a zero-based suffix, for example "anim_0", so that find can tell the array entries
    /// apart.
    /// </summary>
    static GameObject[] objs(string name, int count, GameObject parent) => Enumerable.Range(0, count).Select(i => obj(name + "_" + i, parent)).ToArray();

    static void camera(bool with_sounds)
    {
        // The MainCamera tag is what Camera.main looks up.
        var camera = obj("Main Camera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        if (with_sounds)
        {
            var sounds = camera.AddComponent<sound_manager>();
            sounds.sounds = camera.AddComponent<AudioSource>();
            // The music source sits on its own child object, so its volume lines are printed under
            // the name "music".
            sounds.music = obj("music", camera).AddComponent<AudioSource>();
            // The clips carry only the names that PlayOneShot prints.
            sounds.click_clip = new AudioClip { name = "click" };
            sounds.back_clip = new AudioClip { name = "back" };
            sounds.buy_clip = new AudioClip { name = "buy" };
        }
    }

    static void mute_button(string name, GameObject parent)
    {
        var button = obj(name, parent);
        var swapper = button.AddComponent<sprite_swapper>();
        swapper.on_sprite = new Sprite { name = name + "_on" };
        swapper.off_sprite = new Sprite { name = name + "_off" };
        // The Image starts on the on sprite, so the first sprite_swap shows the off sprite.
        button.AddComponent<Image>().sprite = swapper.on_sprite;
    }

    static void preloading()
    {
        camera(false);
        var scene = obj("preloadingscene").AddComponent<preloadingscene>();
        scene.dialog = obj("dialog");
        // Starts inactive, so its scripts wake only when something activates the panel.
        scene.loading_panel = obj("loading_panel", active: false);
        scene.loading_panel.AddComponent<loading_screen>();
    }

    static void main_menu()
    {
        camera(true);
        // The tag lets scripts reach this object through FindGameObjectWithTag.
        var ads = obj("ads_obj", tag: "ads_obj");
        ads.AddComponent<Fb_custom_banner>();
        ads.AddComponent<Purchaser>();
        var menu = obj("main_menu_1").AddComponent<main_menu_1>();
        menu.dialog = obj("dialog");
        menu.native_banner = obj("native_banner");
        menu.banner_panel = obj("banner_panel");
        menu.main_menu_panel = obj("main_menu_panel");
        menu.anim = objs("anim", 1, null);
        menu.setting_menu_panel = obj("setting_menu_panel", active: false);
        menu.settings_music_btn = objs("settings_music_btn", 3, menu.setting_menu_panel);
        menu.settings_sound_btn = objs("settings_sound_btn", 3, menu.setting_menu_panel);
        mute_button("music_btn", menu.setting_menu_panel);
        mute_button("sound_btn", menu.setting_menu_panel);
        var music = obj("music_value", menu.setting_menu_panel);
        // The slider and its script share one object, so a drag's message reaches the script; the
        // slider value starts at 0.
        music.AddComponent<music_value>().sen_slider = music.AddComponent<Slider>();
        var music_senstivity = obj("music_senstivity_value", menu.setting_menu_panel);
        music_senstivity.AddComponent<music_senstivity_value>().sen_slider = music_senstivity.AddComponent<Slider>();
        var sensitivity = obj("sensitivity_value", menu.setting_menu_panel);
        sensitivity.AddComponent<sensitivity_value>().sen_slider = sensitivity.AddComponent<Slider>();
        menu.level_selection_panel = obj("level_selection_panel", active: false);
        var missions = menu.level_selection_panel.AddComponent<mission_sel_locking>();
        missions.mission_locked = objs("mission_locked", 2, menu.level_selection_panel);
        missions.mission_unlocked = objs("mission_unlocked", 2, menu.level_selection_panel);
        menu.character_Selection = obj("character_Selection", active: false);
        menu.character_upgrade_panel = obj("character_upgrade_panel", active: false);
        menu.rate_us_panel = obj("rate_us_panel", active: false);
        menu.want_to_rate = obj("want_to_rate", menu.rate_us_panel);
        // Tagged "store" so the panel can be found by tag while it is active.
        menu.store_panel = obj("store_panel", active: false, tag: "store");
        var store = menu.store_panel.AddComponent<nec_selection>();
        store.main_menu_panel = menu.main_menu_panel;
        // The prices line up with the coin counts by index, five of each, matching the five text
        // fields of each kind below.
        store.coins_count = new[] { 100, 250, 600, 1500, 4000 };
        store.buy_prices = new[] { "$0.99", "$1.99", "$3.99", "$7.99", "$14.99" };
        store.pack_coins_text_fields = objs("pack_coins_text_fields", 5, menu.store_panel).Select(o => o.AddComponent<Text>()).ToArray();
        store.pack_price_text_fields = objs("pack_price_text_fields", 5, menu.store_panel).Select(o => o.AddComponent<Text>()).ToArray();
        menu.nec_panel = obj("nec_panel", active: false);
        var nec = menu.nec_panel.AddComponent<nec_selection>();
        nec.main_menu_panel = menu.main_menu_panel;
        // Given empty arrays rather than null text fields.
        nec.pack_coins_text_fields = nec.pack_price_text_fields = new Text[0];
        foreach (var key in new[] { "total_coins", "grenade_count", "medic_pack_count", "air_strike_count" })
        {
            var count = obj(key, menu.main_menu_panel);
            count.AddComponent<Text>();
            // Each counter's key is also its object's name.
            count.AddComponent<show_values>().key = key;
        }
        var tip = obj("show_random_texts", menu.main_menu_panel);
        tip.AddComponent<Text>();
        tip.AddComponent<show_random_texts>().texts = new[] { "Tip: throw a grenade at a group of enemies", "Tip: a medic pack restores your health", "Tip: call an air strike on armoured targets" };
        var more = obj("more_games", menu.main_menu_panel).AddComponent<more_games>();
        more.games_panels = objs("games_panels", 2, more.gameObject);
        var item = obj("purchase_meta", menu.main_menu_panel).AddComponent<purchase_meta>();
        item.price = 500;
        item.text_label = obj("text_label", item.gameObject).AddComponent<Text>();
        obj("Share").AddComponent<Share>();
        // The release fields are set right after AddComponent; Start reads them only in the next
        // Frame, so they are in place by then.
        var date = obj("read_date").AddComponent<read_date>();
        (date.release_year, date.release_month, date.release_day) = (2020, 1, 1);
    }
}
