/*
 * Swaps the renderer's first material slot between myMat and offMat by copying the array, editing
 * it and reassigning it.
 */
using UnityEngine;

public class ArrowMatActivateCS : MonoBehaviour {
	
	public Material myMat;
	public Material offMat;
	
	public void Activate(){
		Material[] myMats = renderer.materials;
		myMats[0] = myMat;
		renderer.materials = myMats;		
	}
	
	public void Deactivate(){
		Material[] myMats = renderer.materials;
		myMats[0] = offMat;
		renderer.materials = myMats;		
	}
}
