using UnityEngine;

/// <summary>
/// A GUITexture button: hover under the mouse, armed while pressed, and on release over it sends
/// its message to the scene's script. A disabled button ignores the mouse.
/// </summary>
public class Button : MonoBehaviour
{
	public ButtonTextures textures = new ButtonTextures();
	public string message;
	public GameObject receiver;
	
	private ButtonState state = ButtonState.normal;
	
	void Update()
	{
		guiTexture.texture = textures[state];
	}
	
	void OnMouseEnter()
	{
		if (state != ButtonState.disabled)
			state = ButtonState.hover;
	}
	
	void OnMouseExit()
	{
		if (state != ButtonState.disabled)
			state = ButtonState.normal;
	}
	
	void OnMouseDown()
	{
		if (state != ButtonState.disabled)
			state = ButtonState.armed;
	}
	
	void OnMouseUp()
	{
		if (state != ButtonState.armed)
			return;
		state = ButtonState.hover;
		receiver.SendMessage(message);
	}
	
	public void Disable()
	{
		state = ButtonState.disabled;
	}
}
