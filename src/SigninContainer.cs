/*
 * Keeps a sign-in panel bound to the profile-change event while it is enabled. It refreshes once
 * on enable and unsubscribes on disable, so no handler outlives the active object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SigninContainer : MonoBehaviour {
	public GameObject signinButtonGO;
	public GameObject userInfoGO;
	public Text usernameLabel;
	public RawImage userPicture;
	
	public void buttonSigninClicked() {
	}
	
	void OnDisable() {
		ApplicationController.googleProfileChanged -= updateGoogleProfile;
	}
	
	void OnEnable() {
		ApplicationController.googleProfileChanged += updateGoogleProfile;
		updateGoogleProfile();
	}
	
	private void updateGoogleProfile() {
	}
	
	private IEnumerator updatePicture() {
		yield return null;
	}
}
