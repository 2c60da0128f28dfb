using UnityEngine;

/// <summary>
/// MonoBehaviour with no members; it only marks the object it is attached to.
/// </summary>
public class CubemapNodeContainer : MonoBehaviour {

}
