/// <summary>
/// The type of GameConstants.currentGameState. No state is set or read yet.
/// </summary>
public enum GameStates
{
}
