/*
 * Shows one of games_panels at a time; the static counter survives across instances, moves on at
 * each activation and wraps to 0 after the last panel.
 */
using UnityEngine;

public class more_games : MonoBehaviour {

	public GameObject[] games_panels;
	static int counter = 0;
	// Use this for initialization
	void Start () {
		// With 3 panels, a counter of 3 wraps to 0.
		if(counter>=games_panels.Length)
		{
			counter = 0;
		}
		disbable_all_games_panels();
		games_panels[counter].SetActive(true);
		counter++;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		if(counter>=games_panels.Length)
		{
			counter = 0;
		}
		disbable_all_games_panels();
		games_panels[counter].SetActive(true);
		counter++;
	}

	public void disbable_all_games_panels()
	{
		for(int i=0;i<games_panels.Length;i++)
		{
			games_panels[i].SetActive(false);
		}
	}
}
