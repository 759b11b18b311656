/*
 * Coin-pack store panel that shows each pack's coin count and price and forwards purchase requests
 * to the ads_obj-tagged object. When a Player-tagged object exists at Start, it treats itself as
 * opened during gameplay and sets Time.timeScale to 0. Each buy method first registers this
 * GameObject as the callback target, then sends the pack request. ok_pressed reactivates the panel
 * recorded by set_prev_panel and hides this one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class nec_selection : MonoBehaviour {

	public GameObject main_menu_panel;
	public int[] coins_count;
	public string[] buy_prices;
	public Text[] pack_coins_text_fields;
	public Text[] pack_price_text_fields;
    /// <summary>
    /// Panel to return to, set by SendMessage from the opener; if nothing sets it, ok_pressed only
    /// hides this panel.
    /// </summary>
    GameObject prev_panel;

    public static int pack_one_coins;
    GameObject ads_obj;
    bool is_game_play=false;
	
	void Start () {

        ads_obj = GameObject.FindGameObjectWithTag("ads_obj");

        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            is_game_play = true;
        }
        assign_values();

        if (is_game_play)
        {
            // Freezes time-scaled updates while the store is open over gameplay.
            Time.timeScale = 0;
        }
	}

    void Awake()
    {
    
    }

    public void ok_pressed()
    {
        if (GameObject.FindGameObjectWithTag("custom_banner") != null)
        {
            GameObject.FindGameObjectWithTag("custom_banner").SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        }

        // When the active scene has build index 2, an ingamegui-tagged object must exist there, or
        // Find returns null and the call throws NullReferenceException.
        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            GameObject.FindGameObjectWithTag("ingamegui").SendMessage("enable_para_objs");
        }

        // Unity's implicit bool check is false for both null and destroyed objects.
        if (prev_panel)
        {
            prev_panel.SetActive(true);
        }

        this.gameObject.SetActive(false);
        Camera.main.SendMessage("Click");
    }

    void show_val()
    {
        show_values[] all_assigner_scripts = FindObjectsOfType(typeof(show_values)) as show_values[];
        foreach (show_values each in all_assigner_scripts)
        {
            each.show();
        }
    }
    public void set_prev_panel(GameObject panel)
    {
        prev_panel = panel;
    }

	public void buy_coins_pack_one()
	{
		Debug.Log ("pack one");
        // Repeats the lookup if Start found nothing; with no ads object the purchase is dropped,
        // but the buy sound still plays.
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }

        if (ads_obj != null)
        {
            // The callback target is registered before the buy request, so the purchase result can
            // be sent back to this object.
            ads_obj.SendMessage("get_callback_gameobject", gameObject);
            ads_obj.SendMessage("buy_cash_pack_1");
        }

        Camera.main.SendMessage("buy_sound");
    
    }

	public void buy_coins_pack_two()
	{
		Debug.Log ("pack two");
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }

        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", gameObject);
            ads_obj.SendMessage("buy_cash_pack_2");
            
        }
    
        Camera.main.SendMessage("buy_sound");
    }

	public void buy_coins_pack_three()
	{
		Debug.Log ("pack three");
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }

        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", gameObject);
            ads_obj.SendMessage("buy_cash_pack_3");
        }

        Camera.main.SendMessage("buy_sound");
    }

    public void buy_coins_pack_fourth()
    {
        Debug.Log("pack fourth");
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }

        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", gameObject);
            ads_obj.SendMessage("buy_cash_pack_4");
        }

        Camera.main.SendMessage("buy_sound");
    }

    public void buy_coins_pack_fifth()
    {
        Debug.Log("pack fifth");
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }

        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", gameObject);
            ads_obj.SendMessage("buy_cash_pack_5");
        }

        Camera.main.SendMessage("buy_sound");
    }

    /// <summary>
    /// Loops over pack_coins_text_fields, so coins_count, buy_prices and pack_price_text_fields
    /// need at least as many entries; 5 fields with 4 prices throws at index 4.
    /// </summary>
    public void assign_values()
    {
        for (int i = 0; i < pack_coins_text_fields.Length; i++)
        {
            pack_coins_text_fields[i].text = coins_count[i].ToString();
            pack_price_text_fields[i].text = buy_prices[i];
        }
    }

    /// <summary>
    /// Same request path as the buy methods, without registering a callback target.
    /// </summary>
    public void remove_ads()
    {
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }

        if (ads_obj != null)
        {
            ads_obj.SendMessage("buy_remove_ads");
        }
        Camera.main.SendMessage("buy_sound");

    }
}
