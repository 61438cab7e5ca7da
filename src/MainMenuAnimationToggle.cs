/*
 * Sets the attached Animation to play each clip once, then periodically queues the listed clips by
 * name so they play in sequence.
 */
using UnityEngine;
using System.Collections.Generic;



public class MainMenuAnimationToggle : MonoBehaviour {

	public AudioClip roarSound;
	public AudioClip animalCattle;

	public float repeatAnimationTime = 20.0f;

	public List<AnimationClip> clipAnims = new List<AnimationClip>();


	// Use this for initialization
	void Start () {
		GetComponent<Animation>().wrapMode = WrapMode.Once;
	    // The method is looked up by this string, so renaming ToggleAnimation silently stops the
	    // repeats.
	    InvokeRepeating ("ToggleAnimation", 2.0f, repeatAnimationTime);
	}
	
	void ToggleAnimation()
	{
		for (int i = 1; i < clipAnims.Count; i++) 
		{
 			GetComponent<Animation>().PlayQueued(clipAnims[i].name);
		}
	}

	void FixedUpdate(){

	}
}
