/*
 * Binds a slider to the stored sen_value and pushes it to MouseLook.sensitivity; a missing key
 * defaults to 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class sensitivity_value : MonoBehaviour {

	public Slider sen_slider;

	void OnEnable()
	{
		set_value ();
	}

	void Start()
	{
		set_value ();
	}

	public void on_slider_change()
	{
		float slider_value = sen_slider.value;
		// The 0.1 lower bound keeps sensitivity set from the slider above zero, so a slider value
		// of 0 is saved as 0.1.
		slider_value = Mathf.Clamp(slider_value,0.1f,1.0f);
		PlayerPrefs.SetFloat("sen_value",slider_value);
		set_value ();
	}

	public void set_value()
	{
        float value;
        if (!PlayerPrefs.HasKey ("sen_value")) {
			PlayerPrefs.SetFloat("sen_value",0.5f);
			value = 0.5f;
		}
		else
		{
			value = PlayerPrefs.GetFloat("sen_value");
        }

		sen_slider.value = value;
		MouseLook.sensitivity = value;
	}
}
