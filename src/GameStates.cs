/// <summary>
/// The mission's state, kept in GamePlayGUI.gameState.
/// </summary>
public enum GameStates { PLAY, PAUSED, FAILED, COMPLETED }
