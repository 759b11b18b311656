/// <summary>
/// Static strings holding the store, social, privacy and more-games addresses that other scripts
/// read; for example, Share appends rate_us_link to its mail body.
/// </summary>
public class links {

	//the publisher's addresses go here
	public static string privacy_link = "https://example.com/privacy-policy";
	public static string fb_link = "https://www.facebook.com/example";
	public static string rate_us_link = "https://play.google.com/store/apps/details?id=com.example.game";
	public static string more_games_link = "https://play.google.com/store/apps/developer?id=example";
	public static string more_games_link1 = "https://play.google.com/store/apps/details?id=com.example.game2";
}
