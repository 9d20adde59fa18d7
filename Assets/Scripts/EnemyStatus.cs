/// <summary>
/// Serializable enum of enemy states, from deActived through tempHalt.
/// </summary>
[System.Serializable]
public enum EnemyStatus {deActived,actived,paused,run,killer,collideWithDoor, noStatus,hited, tempHalt}
