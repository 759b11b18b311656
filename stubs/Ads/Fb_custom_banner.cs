// Stand-in for the Facebook custom banner ad on the ads_obj object: no ad network is reached; the console shows the banner.
using UnityEngine;

public class Fb_custom_banner : MonoBehaviour
{
    public bool is_loaded_fb_custom_banner;

    void show_fb_custom_banner()
    {
        is_loaded_fb_custom_banner = true;
        Debug.Log("Fb_custom_banner: banner loaded and shown");
    }

    void dispose_custom_banner()
    {
        is_loaded_fb_custom_banner = false;
        Debug.Log("Fb_custom_banner: banner hidden");
    }
}
