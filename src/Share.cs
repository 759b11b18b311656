/*
 * Opens a mailto link with escaped subject and body; the body ends with the rate-us link.
 */
using UnityEngine;

public class Share : MonoBehaviour {

	public string subject = "Play this game";
	public string body = "I am playing this game, get it here: ";

	public void share_game()
	{
		Application.OpenURL("mailto:?subject=" + System.Uri.EscapeDataString(subject) + "&body=" + System.Uri.EscapeDataString(body + links.rate_us_link));
	}
}
