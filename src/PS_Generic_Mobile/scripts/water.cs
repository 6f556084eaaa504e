/*
 * Sways the main texture's scale each frame between 0.98 and 1.02, with the two axes out of phase,
 * so it ripples.
 */
using UnityEngine;

[System.Serializable]
public class water : MonoBehaviour {
	
	public virtual void Update () {
		float waveTimeY = (Mathf.Cos (Time.time)  * 0.02f) + 1;
		float waveTimeX = (Mathf.Sin (Time.time)  * 0.02f) + 1;
		this.renderer.material.SetTextureScale("_MainTex", new Vector2(waveTimeY,waveTimeX)); 
	}
	
}
