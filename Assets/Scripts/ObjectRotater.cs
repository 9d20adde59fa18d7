/*
 * Spins an object about its y axis and lets the mouse grab and flick it. Update runs a small state
 * machine: auto-spin, drag, coast with friction, and stop. Restart then resumes auto-spin at the
 * saved speed of 7, signed by the last drag direction.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ObjectRotater : MonoBehaviour
{

	/// <summary>
	/// state: 1 auto-spins, 2 dragging, 3 coasting after release, 4 stopped and about to resume.
	/// </summary>
	private float speed;

	private Vector3 prevPoint;

	private int state;

	private float backupSpeed;

	private float directionPoint;

	private int direction;

	[UnityEngine.HideInInspector]
	public int isButtonPressed;

	[System.NonSerialized]
	public static ObjectRotater @delegate;

	public ObjectRotater()
	{
		this.speed = 7;
		this.state = 1;
		this.directionPoint = 1;
		this.direction = 1;
	}

	/// <summary>
	/// Unity function to awake the Main method
	/// </summary>
	public virtual void Awake()
	{
		@delegate = this;
		this.backupSpeed = this.speed;
	}

	/// <summary>
	/// Use this for initialization
	/// </summary>
	public virtual void Start()
	{
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	public virtual void Update()
	{
		if (this.state == 1)
		{
			transform.Rotate(0, this.speed * Time.deltaTime, 0);
		}
		else
		{
			if (this.state == 2 || this.state == 3)
			{
				if (!(this.speed <= 0))
				{
					this.speed -= 0.01f;
				}
				if (!(this.speed >= 0))
				{
					this.speed += 0.01f;
				}
				// Coasting speed is in degrees per frame at 60 fps, so scaling by deltaTime*60
				// keeps the rate steady. State 1 treats speed as degrees per second.
				transform.Rotate(0, this.speed * (Time.deltaTime * 60), 0);
				if (this.state == 3)
				{
					// The 0.01 friction steps can miss exact zero through float error, so any
					// speed within 0.01 of zero counts as stopped.
					if ((this.speed == 0) || (this.speed >= -0.01f && this.speed < 0) || (this.speed <= 0.01f && this.speed > 0))
					{
						this.state = 4;
						this.Restart();
					}
				}
			}
		}
	}

	public virtual void OnMouseDown()
	{
		Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		this.speed = 0;
		this.prevPoint = mousePos;
		this.state = 2;
		
		this.directionPoint = mousePos.x;
	}

	public virtual void OnMouseDrag()
	{
		Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		// Drag speed is a fifth of the horizontal pixel move, clamped to ±5 degrees. Dragging 20
		// pixels right gives -4.
		this.speed = (this.prevPoint.x - mousePos.x) / 5;
		if (this.speed > 5)
		{
			this.speed = 5;
		}
		if (this.speed < -5)
		{
			this.speed = -5;
		}
		transform.Rotate(0, this.speed, 0);
		
		// The comparison is with the press point, not the previous frame, so direction records the
		// net drag side.
		if (this.directionPoint < mousePos.x)
		{
			this.direction = -1;
		}
		else
		{
			this.direction = 1;
		}
		this.prevPoint = mousePos;
	}

	public virtual void OnMouseUp()
	{
		if (this.state == 2)
		{
			this.state = 3;
		}
	}

	public virtual void Restart()
	{
		if (this.state == 4)
		{
			this.state = 1;
			this.speed = this.direction * this.backupSpeed;
		}
		else
		{
			if (this.state == 3)
			{
				return;
			}
			
			
			// Outside coasting, the first call only sets isButtonPressed. Later calls reset the
			// object to auto-spin.
			if (this.isButtonPressed != 0)
			{
					
				this.speed = 0;
				this.state = 1;
				this.speed = this.backupSpeed * this.direction;
			}
			else
			{
				this.isButtonPressed = 1;
			}
		}
	}
}
