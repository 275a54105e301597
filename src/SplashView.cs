/*
 * Fits the orthographic camera to a 16:10 design, then loads the Sync scene after one second.
 */
using UnityEngine;

public class SplashView : MonoBehaviour {

	public Camera mCamera;

	void Awake() {
		int screenWidth = Screen.width;	
		int screenHeight = Screen.height;	

		float deviceAspect = (float)screenWidth / (float)screenHeight;
		float mAspect = 1.6f;

		float deviceAspectHorizontal = (float)screenHeight / (float)screenWidth;
		float mAspectHorizontal = 0.625f;

		float fAspect = mAspect / deviceAspect;
		float hAspect = mAspectHorizontal / deviceAspectHorizontal;
		// Because 0.625 is 1/1.6, hAspect is 1/fAspect, and the smaller one is at most 1. At
		// 1920x1080, fAspect is 0.9 and hAspect is 1.11, giving a size of 0.9; at exactly 16:10
		// the size is 1.
		float needSize = fAspect > hAspect ? hAspect : fAspect;
		
		if (mCamera) {
			mCamera.orthographicSize = needSize;
		}
	}

	void Start () {
	    Invoke("nextScene",1f);
	}
	
	void nextScene() {
		Application.LoadLevel("Sync");
	}
}
