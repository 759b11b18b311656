using UnityEngine;

public class read_date : MonoBehaviour {

	//banner is shown once the release date has come
	public static bool dev_release;
	public int release_year;
	public int release_month;
	public int release_day;

	void Start () {
		dev_release = System.DateTime.Today >= new System.DateTime(release_year, release_month, release_day);
	}
}
