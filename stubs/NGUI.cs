// Stand-in for the NGUI interface package: a label's text and a texture's UV rectangle, nothing drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UITexture : MonoBehaviour
{
	public Rect uvRect = new Rect(0, 0, 1, 1);
}
