// Stand-in for the 2D Toolkit (tk2d) plug-in: a button raising ButtonDownEvent when tapped, a text
// mesh holding its text, and the sprite collection type. Nothing is drawn.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	public event ButtonHandlerDelegate ButtonDownEvent;

	void OnMouseDown()
	{
		if (enabled && ButtonDownEvent != null) {
			ButtonDownEvent(this);
		}
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

public class tk2dSpriteCollectionData { }
