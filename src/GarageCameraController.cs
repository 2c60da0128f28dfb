/*
 * Records which camera type was last set on the garage camera.
 */
using UnityEngine;

public class GarageCameraController : MonoBehaviour {
	public CameraType cameraType;

	public void setCameraType(CameraType type) {
		cameraType = type;
	}
}
