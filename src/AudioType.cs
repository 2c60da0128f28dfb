/// <summary>
/// Sound kinds; each value gets its own AudioPool of clips.
/// </summary>
public enum AudioType
{
    UI_CLICK,
    COIN_COUNTING
}
