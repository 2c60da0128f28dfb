/// <summary>
/// Menu screens recorded in MenuController.menuState by each screen's display.
/// </summary>
public enum MenuState
{
    PLAYNOWSCREEN,
    CARSELECT,
    LEVELSELECT,
    MODESELECT,
    INGAME
}
