/// <summary>
/// Monitor.gameStatus values for the end of a level: GamePlay sets playerWins and playerLost,
/// GameOver moves each to its DScreen value once the screen is shown.
/// </summary>
[System.Serializable]
public enum GameStatus{playerWins = 21, playerWinsDScreen, playerLost, playerLoseDScreen}
