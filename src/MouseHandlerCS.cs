using UnityEngine;

/// <summary>
/// Holds inspector references only; its Start and Update do nothing.
/// </summary>
public class MouseHandlerCS : MonoBehaviour
{	
	public GUIText textOut;
	public Component sphereHit;
	
	private RaycastHit hit = new RaycastHit();
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
