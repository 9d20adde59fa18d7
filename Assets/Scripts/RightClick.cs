using UnityEngine;

// The right cover button: LeftClick's touches, the other side; it shows from the start.
[System.Serializable]
public class RightClick : LeftClick {

	protected override Button button { get { return Button.right; } }

	public override void Start ()   {
	}
}
