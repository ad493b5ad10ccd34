/*
 * On every new scene except the one named "menu", asks an Android Java class to show an
 * interstitial. The outcome or the exception message is kept and drawn as a full-screen label when
 * DebugMode is on.
 */
using System;
using UnityEngine;

public class FullScreenBannerCustom : MonoBehaviour {
	public bool DebugMode = false;
	private string msg = string.Empty;

	private void Awake() {
		CustomResourcesManager.Instance.NewSceneEvent += HandleNewSceneEvent;
	}

	private void HandleNewSceneEvent() {
		if (Application.loadedLevelName != "menu") {
			Show();
		}
	}

	public void Show() {
		try {
			AndroidJavaObject obj = new AndroidJavaObject("com.am.events.Event");
			obj.CallStatic("showInterstitial");
			msg = "Success!";
		}
		catch (Exception e) {
			// Any failure of the Java call is caught and its message becomes the label text, so
			// nothing propagates to the scene event.
			msg = e.Message;
		}
	}

	private void OnGUI() {
		if(DebugMode)
			GUI.Label(new Rect(0, 0, Screen.width, Screen.height), msg);
	}
}
