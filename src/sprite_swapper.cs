/*
 * Toggles the Image between the two sprites; any sprite other than on_sprite switches back to
 * on_sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class sprite_swapper : MonoBehaviour {

	public Sprite on_sprite;
	public Sprite off_sprite;

	//music button
	void sprite_swap()
	{
		Image image = gameObject.GetComponent<Image>();
		image.sprite = (image.sprite == on_sprite) ? off_sprite : on_sprite;
	}

	//sound button
	void sprite_swap2()
	{
		sprite_swap();
	}
}
