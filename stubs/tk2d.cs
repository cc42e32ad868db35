// Stand-in for 2D Toolkit (tk2d), the UI kit that no package registry serves: the buttons, texts and sprites
// that the menus use. A sprite's scale and a clipped sprite's rectangle are kept as values; nothing is drawn.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";

	/// <summary>
	/// The host's tap on the button: raises OnClick as a touch on it would, then sends the named message to
	/// the target's scripts.
	/// </summary>
	public void SimulateClick()
	{
		if (OnClick != null)
		{
			OnClick();
		}
		if (sendMessageTarget != null && SendMessageOnClickMethodName != "")
		{
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
		}
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

public class tk2dSprite : MonoBehaviour
{
	public Vector3 scale = Vector3.one;
}

public class tk2dClippedSprite : tk2dSprite
{
	/// <summary>
	/// The part of the sprite that shows, from 0 to 1 on each side.
	/// </summary>
	public Rect ClipRect = new Rect(0f, 0f, 1f, 1f);
}
