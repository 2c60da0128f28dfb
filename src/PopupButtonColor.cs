/// <summary>
/// Two named colors, GRAY and YELLOW, which take the values 0 and 1 in that order.
/// </summary>
public enum PopupButtonColor
{
    GRAY,
    YELLOW
}
