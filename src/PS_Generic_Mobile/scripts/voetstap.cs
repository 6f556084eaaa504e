/*
 * Plays randomized footstep sounds while the object's CharacterController is grounded and moving
 * faster than 0.3. Awake starts an endless coroutine that picks a random clip and pitch for each
 * step, then waits about one step length; when the character is not walking, it checks again every
 * frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class voetstap : MonoBehaviour {
	
	public AudioClip[] walkSounds;
	public float pitchRandom = 0.05f;
	public float audioStepLength= 0.5f;
	public float tempoRandom = 0.025f;	
	
	public virtual void Awake () {
		StartCoroutine(PlayStepSounds());
	}
	
	public virtual IEnumerator PlayStepSounds () {
		CharacterController characterController = this.GetComponent(typeof(CharacterController)) as CharacterController;
		while (true) {			
			if (characterController.isGrounded && characterController.velocity.magnitude > 0.3f) {
				this.audio.clip = this.walkSounds[Random.Range(0, this.walkSounds.Length)];		
				this.audio.pitch = Random.Range(1.0f - this.pitchRandom, 1 + this.pitchRandom);
				// Faster movement is louder: a speed of 2 gives 0.1 + 0.6 = 0.7, and speeds of 3
				// or more clamp to 1.
				this.audio.volume = Mathf.Clamp01(0.1f + characterController.velocity.magnitude * 0.3f);
				this.audio.PlayOneShot(this.audio.clip);				
				yield return new WaitForSeconds(Random.Range(this.audioStepLength - this.tempoRandom , this.audioStepLength + this.tempoRandom)); 				
			}
			else {
				yield return null;
			}
		}
	}
}
