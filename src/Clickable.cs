using UnityEngine.UI;

/// <summary>
/// Derives from Unity UI's Graphic and adds or overrides nothing.
/// </summary>
public class Clickable : Graphic
{
}
