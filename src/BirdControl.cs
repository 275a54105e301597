/*
 * Adds an animation event at nextBridTime seconds into this object's clip; when it fires,
 * mNextBrid is activated and this object is deactivated.
 */
using UnityEngine;

public class BirdControl : MonoBehaviour {

	public GameObject mNextBrid;
	public float nextBridTime = 10f;
	// Use this for initialization
	void Start () {
		AnimationClip clip  = animation.clip;
		AnimationEvent myEvent = new AnimationEvent();
		myEvent.functionName ="MoveNextBrid";
		myEvent.time = nextBridTime;
		clip.AddEvent (myEvent);
	}
	
	void MoveNextBrid(){

		mNextBrid.SetActive(true);
		this.gameObject.SetActive(false);
	}

}
