/// <summary>
/// Serializable enum naming the game's buttons, with none as its last value.
/// </summary>
[System.Serializable]
public enum Button
{
	left,
	right,
	nextLevel,
	btnPaused,
	btnResume,
	btnRestart,
	none
}
