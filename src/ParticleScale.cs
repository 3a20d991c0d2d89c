/*
 * Scales the sibling legacy ParticleEmitter's particle sizes and velocities by one factor when the
 * component starts.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ParticleScale : MonoBehaviour {
	public float particleScale;
	public ParticleScale () {
		// The default factor of 1 leaves the emitter unchanged.
		this.particleScale = 1;
	}
	public virtual void Start () {
		// Each setting is multiplied in place, so a factor of 2 turns a minSize of 0.5 into 1.
		this.GetComponent<ParticleEmitter>().minSize *= this.particleScale;
		this.GetComponent<ParticleEmitter>().maxSize *= this.particleScale;
		this.GetComponent<ParticleEmitter>().worldVelocity *= this.particleScale;
		this.GetComponent<ParticleEmitter>().localVelocity *= this.particleScale;
		this.GetComponent<ParticleEmitter>().rndVelocity *= this.particleScale;
		// Angular velocities are scaled by the same factor as the linear ones.
		this.GetComponent<ParticleEmitter>().angularVelocity *= this.particleScale;
		this.GetComponent<ParticleEmitter>().rndAngularVelocity *= this.particleScale;
	}
	public virtual void Update () {
	}
	public virtual void Main () {
	}
}
