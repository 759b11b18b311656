using UnityEngine;
using UnityEngine.UI;

public class show_values : MonoBehaviour {

	//PlayerPrefs key of the count: total_coins, grenade_count, medic_pack_count or air_strike_count
	public string key;

	public void show()
	{
		// A key that was never saved reads as 0, so this shows "0".
		gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt(key).ToString();
	}
}
