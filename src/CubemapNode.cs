using UnityEngine;

/// <summary>
/// Component holding cubemap generation settings and a Cubemap reference; in the Scene view it
/// draws the cNode.png gizmo icon at its position.
/// </summary>
public class CubemapNode : MonoBehaviour {

    public bool allowGeneratePNG = true;
    public bool allowCubemapGeneration = true;
    public bool allowAssign = true;

    public bool overrideResolution = false;
    public int resolution = 32;

    public Cubemap cubemap;

    void OnDrawGizmos() {
        Gizmos.DrawIcon(transform.position, "cNode.png");
    }
}
