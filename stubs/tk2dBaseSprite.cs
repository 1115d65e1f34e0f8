// Stand-in for 2D Toolkit's sprite (tk2dBaseSprite): a blank sprite with a colour; nothing is drawn.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1);
}
