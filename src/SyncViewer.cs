/*
 * Runs the loading screen for the version check. It sizes the camera as the splash screen does,
 * registers itself with versionController and starts the check. Each progress report starts a
 * coroutine that counts the shown percentage up one point per frame. Reaching 100 unregisters the
 * screen and loads the Game scene once.
 */
using UnityEngine;
using System.Collections;

public class SyncViewer : MonoBehaviour, VersionController.UINotify {
	
	public VersionController versionController;
	public Camera mCamera;
	private bool isLoaded = false;
	public UILabel labelProgress;
	public UISlider slider;

	// Use this for initialization
	void Awake () {
		int screenWidth = Screen.width;	
		int screenHeight = Screen.height;	
		
		float deviceAspect = (float)screenWidth / (float)screenHeight;
		float mAspect = 1.6f;
		
		float deviceAspectHorizontal = (float)screenHeight / (float)screenWidth;
		float mAspectHorizontal = 0.625f;
		
		float fAspect = mAspect / deviceAspect;
		float hAspect = mAspectHorizontal / deviceAspectHorizontal;
		float needSize = fAspect > hAspect ? hAspect : fAspect;
		
		if (mCamera) {
			mCamera.orthographicSize = needSize;
		}
	}

	void Start () {
        slider.sliderValue = 0;
	    versionController.Notify = this;
		versionController.startCheckVersion();
	}

    void OnGUI() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            
        } else if (Input.GetKeyDown(KeyCode.Home)) {
                
        }
    }

	public void onVersionUpdate(string message, float percent) {
        StartCoroutine(StartLoading(message, percent));
	}

    IEnumerator StartLoading(string message, float percent) {
        float displayProgress = slider.sliderValue * 100;
        // Counting runs from the slider's current value to the reported one. A slider at 0.3 and a
        // percent of 0.5 step from 31 to 50 over 20 frames, and a report at or below the current
        // value draws nothing.
        float toProgress = percent * 100;
        
        while (displayProgress < toProgress)
        {
        	++displayProgress;
            SetLoadingPercentage(message, displayProgress);
            yield return new WaitForEndOfFrame();
        }

        // This finish check runs even when no steps were drawn, so a report of 1 with the slider
        // already full still loads the game.
        if (displayProgress >= 100) {
            onVersionUpdateFinished();
        }
    }

    void SetLoadingPercentage(string msg, float progress)
    {
        // A message with a {0} slot gets the progress number; any other message is shown as it is.
        if (msg.Contains("{0}"))
        {
            labelProgress.text = string.Format(msg, progress);
        }
        else
        {
            labelProgress.text = msg;
        }
        slider.sliderValue = (progress * 1f) / 100;
    }
	
	public void onVersionUpdateFinished() {
		// The isLoaded flag makes the scene load happen only once, even though several coroutines
		// can reach 100.
		if (!isLoaded) {
			isLoaded = true;
			versionController.Notify = null;
			Application.LoadLevel("Game");
		}
	}
}
