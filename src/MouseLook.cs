public class MouseLook {

	//set by the sensitivity slider
	public static float sensitivity;
}
