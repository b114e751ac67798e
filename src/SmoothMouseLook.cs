/*
 * Turns accumulated mouse and right-stick input into rotations each frame. In MouseXAndY mode,
 * pitch goes on this transform and yaw goes on a player object found by name, preferring
 * ThePlayer02 over ThePlayer. The single-axis modes rotate only this transform. Each angle is
 * clamped by ClampAngle and applied on top of the local rotation captured in Start, which also
 * sets the cursor lock.
 */
using UnityEngine;


[AddComponentMenu("Camera-Control/Mouse Look")]
public class SmoothMouseLook : MonoBehaviour
{
	public enum RotationAxes
	{
		MouseXAndY,
		MouseX,
		MouseY
	}

	public SmoothMouseLook.RotationAxes axes = SmoothMouseLook.RotationAxes.MouseXAndY;

	public float sensitivityX = 15f;

	public float sensitivityY = 15f;

	public float minimumX = -360f;

	public float maximumX = 360f;

	public float minimumY = -60f;

	public float maximumY = 60f;

	public bool lockCursor = true;

	/// <summary>
	/// Accumulated yaw and pitch in degrees, each clamped to its min/max range every frame.
	/// </summary>
	private float rotationX;

	private float rotationY;

	private GameObject thePlayer;

	private Quaternion originalRotation;

	private void Update()
	{
		if (this.axes == SmoothMouseLook.RotationAxes.MouseXAndY)
		{
			this.rotationX += Input.GetAxis("Mouse X") * this.sensitivityX;
			this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY;
			
			this.rotationX += Input.GetAxis ("Joy Right X") * this.sensitivityX;
			this.rotationY += Input.GetAxis ("Joy Right Y") * this.sensitivityY;
			
			
			this.rotationX = SmoothMouseLook.ClampAngle(this.rotationX, this.minimumX, this.maximumX);
			this.rotationY = SmoothMouseLook.ClampAngle(this.rotationY, this.minimumY, this.maximumY);
			Quaternion xQuaternion = Quaternion.AngleAxis(this.rotationX, Vector3.up);
			// Rotating about -right by rotationY gives the same result as the MouseY branch's
			// negated angle about Vector3.right.
			Quaternion yQuaternion = Quaternion.AngleAxis(this.rotationY, -Vector3.right);
			base.transform.localRotation = this.originalRotation * yQuaternion;
			// Looked up once and then cached.
			if(thePlayer == null)
			{
				
				if(GameObject.Find("ThePlayer02") == null)
				{
					thePlayer = GameObject.Find("ThePlayer");
				}
				else
				{
					thePlayer = GameObject.Find("ThePlayer02");
				}
			}
			
			thePlayer.transform.localRotation = this.originalRotation * xQuaternion;
		}
		else
		{
			if (this.axes == SmoothMouseLook.RotationAxes.MouseX)
			{
				this.rotationX += Input.GetAxis("Mouse X") * this.sensitivityX;
				
				this.rotationX += Input.GetAxis ("Joy Right X") * this.sensitivityX;
				
				this.rotationX = SmoothMouseLook.ClampAngle(this.rotationX, this.minimumX, this.maximumX);
				Quaternion xQuaternion = Quaternion.AngleAxis(this.rotationX, Vector3.up);
				base.transform.localRotation = this.originalRotation * xQuaternion;
			}
			else
			{
				this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY;
				this.rotationY += Input.GetAxis ("Joy Right Y") * this.sensitivityY;
				
				this.rotationY = SmoothMouseLook.ClampAngle(this.rotationY, this.minimumY, this.maximumY);
				Quaternion yQuaternion = Quaternion.AngleAxis(-this.rotationY, Vector3.right);
				base.transform.localRotation = this.originalRotation * yQuaternion;
			}
		}
	}

	private void Start()
	{
		if (GetComponent<Rigidbody>())
		{
			GetComponent<Rigidbody>().freezeRotation = true;
		}
		this.originalRotation = base.transform.localRotation;
		if (this.lockCursor)
		{
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		}
		else
		{
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
		}
	}

	/// <summary>
	/// Wraps at most one turn before clamping: 370 becomes 10 and -400 becomes -40. With the
	/// default ±60 pitch limits, 100 clamps to 60.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360f)
		{
			angle += 360f;
		}
		if (angle > 360f)
		{
			angle -= 360f;
		}
		return Mathf.Clamp(angle, min, max);
	}
}
