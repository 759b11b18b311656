/*
 * Binds a slider to music_value: a change is clamped to 0–1 and saved, then set_value reads it
 * back into the slider and GameManager1.music_volume, seeding 0.5 when the key is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class music_value : MonoBehaviour {

    public Slider sen_slider;

    void OnEnable()
    {
        set_value();
    }

    void Start()
    {
        set_value();
    }

    public void on_slider_change()
    {
        float slider_value = sen_slider.value;
        slider_value = Mathf.Clamp(slider_value, 0.0f, 1.0f);
        PlayerPrefs.SetFloat("music_value", slider_value);
        // Reading the value back after saving keeps the slider, the stored value and the live
        // volume the same.
        set_value();
    }

    public void set_value()
    {
        float value;
        if (!PlayerPrefs.HasKey("music_value"))
        {
            PlayerPrefs.SetFloat("music_value", 0.5f);
            value = 0.5f;
        }
        else
        {
            value = PlayerPrefs.GetFloat("music_value");
        }
        sen_slider.value = value;
        GameManager1.music_volume = value;
    }

}
