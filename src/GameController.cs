/// <summary>
/// The race scene's controller. The menu knows only its events.
/// </summary>
public class GameController
{
    public delegate void GameStateChanged();

    public static event GameStateChanged gamePaused;
    public static event GameStateChanged gameResumed;
    public static event GameStateChanged gameRestarted;
}
