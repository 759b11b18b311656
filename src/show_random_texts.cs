using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Picks one of the configured texts at random when the object starts.
/// </summary>
public class show_random_texts : MonoBehaviour {

    // Use this for initialization
    public string[] texts;
    Text my_text;
    int random_number;
	void Start () {

        if(this.gameObject.GetComponent<Text>())
        {
            my_text = this.gameObject.GetComponent<Text>();
        }

        // Integer Random.Range excludes the upper bound, so the index is 0 to Length - 1; texts
        // needs at least one entry.
        random_number = Random.Range(0,texts.Length);

        my_text.text = texts[random_number];
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
