/// <summary>
/// Holds whether the game is playing or paused; taps are ignored while paused.
/// </summary>
public class GameStateManager
{
    static GameStateManager instance;

    public GameState gameState = GameState.Playing;

    public static GameStateManager Instance(){
        if(instance == null){
            instance = new GameStateManager();
        }
        return instance;
    }
}
