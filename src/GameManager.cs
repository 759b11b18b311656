public class GameManager {

	//level pressed on the level selection panel
	public static int level_no;
}
