/// <summary>
/// Serialized by ordinal; alive is the default value 0.
/// </summary>
[System.Serializable]
public enum PlayerStatus1{alive, dead}
