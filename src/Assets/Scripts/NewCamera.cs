/*
 * Chase camera that trails a target aircraft. InitTarget sets the target and base offset, Steer
 * eases that offset from stick input and speed, and LateUpdate places and aims the camera after
 * the frame's movement. Steer reads aircraft and originalOffset, so InitTarget must come first.
 */
using UnityEngine;

using Offworld;

public class NewCamera : MonoBehaviour
{
	public Transform		target;
	public Vector3			targetPoint;
	public Aircraft			aircraft;
	
	public Vector3			offset;
	
	private float			maxCameraXOffset;
	private float			maxCameraYOffset;
	private float			cameraFriction;
	private float			distanceToPoint;
	
	public Vector3 			originalOffset;
	
	private float weaponStandCounter;
	private float turnSpeed;
	private float turnAngle;
	
	private float introSpeed;
	
	public void Start()
	{
		// Screen sizes are integers, so this division truncates: 1920 / 125 gives 15, not 15.36.
		maxCameraXOffset = Screen.width / 125;
		maxCameraYOffset = Screen.height / 200;
		cameraFriction = 1.0f;
		
		introSpeed = 0.0f;
		
		weaponStandCounter = 0.0f;
		turnSpeed = 3.0f;
		turnAngle = 40.0f;
		
		Debug.Log("START");
	}
	
	public void InitTarget(Transform target, float distanceToPoint)
	{
		this.target = target;
		this.distanceToPoint = distanceToPoint;
		aircraft = target.GetComponent<Aircraft>();
		
		originalOffset = new Vector3(0.0f, 2.5f, -17.5f);
		originalOffset -= aircraft.cameraDistance;
		offset = originalOffset;
	}
	
	private void LateUpdate()
	{
		if (!target)
		{
			return;
		}
		
		UpdateTransform();
	}
	
	private void UpdateTransform()
	{
		Vector3 desiredPosition = (target.position + (target.forward * offset.z));
		
		// The lerp factor grows by 0.25 per second and reaches 1 after four seconds, easing the
		// camera in. It also scales the vertical orbit.
		introSpeed += 0.25f * Time.deltaTime;
		introSpeed = Mathf.Clamp(introSpeed, 0.0f, 1.0f);
		
		transform.position = Vector3.Lerp(transform.position, desiredPosition, introSpeed);
		
		targetPoint = target.position + (target.forward * distanceToPoint);
		transform.LookAt(targetPoint, target.TransformDirection(Vector3.up));
		
		transform.RotateAround(targetPoint, transform.up, offset.x);
		transform.RotateAround(targetPoint, transform.right, offset.y * introSpeed);
		
		if (aircraft.shipType == Ship.Heavy)
		{
			// Eases toward (stand - 1) * 40 degrees at rate 3 per second. Stand 0 aims for -40
			// degrees and stand 2 for +40.
			weaponStandCounter += (((int)(aircraft.WeaponStand) - 1) * turnAngle - weaponStandCounter) * turnSpeed * Time.deltaTime;
			transform.RotateAround(target.position, transform.up, weaponStandCounter);	
		}
	}
	
	public void Steer(float x, float y)
	{
		// speedRating is 0 at minimum speed and 1 at maximum. At full speed the target z is
		// originalOffset.z * (1 + throttleDistance).
		float speedRating = (aircraft.speed - aircraft.minimumSpeed) / (aircraft.maximumSpeed - aircraft.minimumSpeed);
		float throttleDistanceOffset = originalOffset.z * aircraft.throttleDistance * speedRating;
			
		offset = Vector3.Slerp(offset,
			new Vector3
			(
				originalOffset.x - (maxCameraXOffset * x), 
				originalOffset.y - (maxCameraYOffset * y), 
				originalOffset.z * aircraft.speed / aircraft.maximumSpeed + throttleDistanceOffset
			),
			cameraFriction * Time.deltaTime
		);
	}
}
