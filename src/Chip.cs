/*
 * Plays a chip's removal feedback, with an animation trigger, sound and particles; Destroy then
 * removes the object.
 */
using UnityEngine;

public class Chip : MonoBehaviour {
	
	ParticleSystem particleSys;

	void Awake () {
		particleSys = GetComponentInChildren<ParticleSystem>();
	}

	public void StartDestroyAnimation(float pitch) {
		this.GetComponent<Animator>().SetTrigger("Destroy");
		// Adds to the current pitch instead of setting it, so each call on the same chip raises it
		// further.
		GetComponent<AudioSource>().pitch = GetComponent<AudioSource>().pitch + pitch;
		GetComponent<AudioSource>().Play();
		particleSys.Emit(15);
	}

	public void Destroy() {
		Destroy(this.gameObject);
	}
	
}
