public class GameManager1 {

	//set by gameplay to come back to level selection
	public static bool make_weapon_selection;
	public static bool make_character_selection;

	public static float music_volume;
	public static float sound_volume;
}
