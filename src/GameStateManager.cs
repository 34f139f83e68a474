/// <summary>
/// A lazily created singleton that holds the current and previous GameState. SetGameState moves the
/// current state into lastGameState, stores the new one, and then notifies subscribers.
/// </summary>
public delegate void OnStateChangeHandler();
public class GameStateManager
{
    private static GameStateManager _instance = null;

    public event OnStateChangeHandler OnStateChange;

    public GameState gameState { get; private set; }
    public GameState lastGameState { get; private set; }

    public static GameStateManager Instance()
    {
        if (_instance == null)
        {
            _instance = new GameStateManager();
        }

        return _instance;
    }
    

    public void SetGameState(GameState newGameState)
    {
        lastGameState = gameState;
        gameState = newGameState;
        // The event is raised only when at least one handler is attached.
        if (OnStateChange != null)
        {
            OnStateChange();
        }
    }
}
