/// <summary>
/// Serializable enum of player states, from actived through tempHalt.
/// </summary>
[System.Serializable]
public enum PlayerStatus {actived,deActived,paused,plrRunning,collideWithRight,collideWithLeft,noStatus, finishedEnm, win, load,gunLoading, tempHalt}
