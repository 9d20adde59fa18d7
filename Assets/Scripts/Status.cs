/// <summary>
/// Serializable enum of general game states, from noStatus through plrDead.
/// </summary>
[System.Serializable]
public enum Status{noStatus,running,paused,allowRun,firstTimePaused,plrDead}
