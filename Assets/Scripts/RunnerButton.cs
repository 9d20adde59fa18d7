/// <summary>
/// Serializable enum of runner buttons, from btnNo through btnPurchsed.
/// </summary>
[System.Serializable]
public enum RunnerButton
{
	btnNo,
	btnPaused,
	btnResume,
	btnContinue,
	btnPurchsed
}
