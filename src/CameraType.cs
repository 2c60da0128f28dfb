/// <summary>
/// Camera target values taken by GarageCameraController.setCameraType.
/// </summary>
public enum CameraType
{
    PLAYNOW,
    GARAGE
}
