/*
 * Each time it is enabled, shows the unlocked or locked art for two missions, based on the stored
 * levels_unlocked count.
 */
using UnityEngine;

public class mission_sel_locking : MonoBehaviour {

	public GameObject[] mission_locked;
	public GameObject[] mission_unlocked;
	public static int levels_in_mission = 35;

	private int levels_unlocked = 1;

	void OnEnable()
	{
		levels_unlocked = PlayerPrefs.GetInt ("levels_unlocked");
		// Integer division: 34 unlocked levels give 0, so only mission 0 opens, while 35 or more
		// give 1 and open both.
		int last_unlocked_mission = (levels_unlocked/levels_in_mission);
		for(int i=0;i<2;i++)
		{
			if(i<=last_unlocked_mission)
			{
				mission_unlocked[i].SetActive(true);
				mission_locked[i].SetActive(false);
			}
			else
			{
				mission_unlocked[i].SetActive(false);
				mission_locked[i].SetActive(true);
			}
			Camera.main.SendMessage ("Click");
		}
	}
}
