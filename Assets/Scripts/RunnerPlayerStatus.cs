/// <summary>
/// Serializable enum of runner player states: alive or dead.
/// </summary>
[System.Serializable]
public enum RunnerPlayerStatus{alive, dead}
