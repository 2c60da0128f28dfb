using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable grouping of one control scheme's id and modes with its UI root, gas and brake
/// images and slow-motion objects; slowMotionFGImage is not serialized and starts null.
/// </summary>
[System.Serializable]
public class ControlModeMapping 
{
    public string id;
    public ControlMode controlMode;
    public GameObject rootGO;
    public AccelerationMode accelerationMode;
    public Image gasSprite;
    public Image brakeSprite;
    public GameObject slowMotionBGGO;
    public GameObject slowMotionFGGO;
    [System.NonSerialized]
    public Image slowMotionFGImage;

    public GameObject slowMotionClickArea;
}
