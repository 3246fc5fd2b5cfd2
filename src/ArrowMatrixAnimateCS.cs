/*
 * Scrolls a material's texture upward by stepping its vertical offset down 0.125 once every eight
 * fixed updates.
 */
using UnityEngine;

public class ArrowMatrixAnimateCS : MonoBehaviour {
	
	public Material myMat;
	
	private int doOffset;
	private float offsetVar = 0.01f;
	
	void FixedUpdate () {
		if(doOffset<=0){
			offsetVar = offsetVar-0.125f;	
		}
		doOffset=(doOffset+1)%8;
		myMat.mainTextureOffset = new Vector2(-0.03f, offsetVar);
	}
}
