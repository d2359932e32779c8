/// <summary>
/// Four game states, MainMenu as zero through WaitingForRespawn as three.
/// </summary>
public enum GameState
{
    MainMenu,
    InGame,
    GameOver,
    WaitingForRespawn
}
