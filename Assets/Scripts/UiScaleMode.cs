/// <summary>
/// Serializable choice of UI scaling: match width, match height or stretch.
/// </summary>
[System.Serializable]
public enum UiScaleMode{MatchWidth, MatchHeight, Stretch}
