/*
 * Lets a touch grab the ball, drag it in the ball's depth plane and throw it. A touch that hits
 * the ball records the start point and time. Dragging moves the ball with gravity off. Lifting the
 * finger, or dragging above MaxY, turns the swipe's speed and angle into a velocity. Collisions
 * then play sounds and push back, freeze or stop the ball, depending on the name of the object
 * hit.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallMovementTouch : MonoBehaviour {

	private Vector3 strpos;
	private Vector3 endpos;
	private Vector3 MousePos;

	private Rigidbody rb;

	private float startTime;
	private float endTime;
	private float totalTime;

	private float Magnitude;
	private float CalSpeed;

	private bool IsBallHit;
	private bool StoptouchMovement;

	public float power;
	public float MaxSpeed;
	public float MinSpeed;
	public float NewMaxSpeed;
	public float NewMinSpeed;

	public float MinX;
	public float MaxX;
	public float MinY;
	public float MaxY;

	public float MouseSensivity;

	// Layer for Ball
	private int LayerMask;
	private Ray ray;
	private RaycastHit hit;

	//   Audio
	public AudioSource GroundSound;
	public AudioSource RimSound;

	//   Text
	public Text[] txts;


	void Start () {
		
		StoptouchMovement = false;
		IsBallHit = false;
		rb = gameObject.GetComponent < Rigidbody > ();

	}
	
	// Update is called once per frame
	void Update () {
		//layer for ball
		LayerMask = 0x100;

		if (Input.touchCount > 0) {
		Touch touch = Input.GetTouch (0);
		TouchPhase phase = touch.phase;
		ray = Camera.main.ScreenPointToRay (touch.position);

				switch (phase) {

				  case TouchPhase.Began:
						// Only a touch whose ray hits something in the masked layers starts a
						// grab.
						if (Physics.Raycast (ray, Mathf.Infinity, LayerMask)) {
							IsBallHit = true;
							Reset (touch.position);

						}
						break;

				 case TouchPhase.Moved:
						if (IsBallHit == true) {
							StopPhysics ();
							// The depth is the z gap between camera and ball, so the world point
							// lands in the ball's own plane.
							MousePos = new Vector3 (touch.position.x, touch.position.y, CalculateDifference (Camera.main.transform.position.z, this.transform.position.z));
							MousePos = Camera.main.ScreenToWorldPoint (MousePos);

							if (MousePos.x > MinX && MousePos.x < MaxX) {

								if (MousePos.y > MinY) {
									// Crossing MaxY throws the ball mid-drag, just as lifting the
									// finger would; below MinY or outside MinX..MaxX the ball
									// simply stays where it was.
									if (MousePos.y > MaxY) {
										IsBallHit = false;
										endpos = touch.position;
										CalSpeed=Speed (endpos);
										applyforce (CalSpeed);
									} else {
										this.transform.position = MousePos;
									}
										
								}

							}

						}
						break;

				 case TouchPhase.Stationary:
						// This runs even without a grab, so a pause of the finger restarts the
						// swipe timer and start point, and speed is measured from the last pause.
						Reset (touch.position);
						break;

				 case TouchPhase.Ended:
						if (IsBallHit == true) {
							IsBallHit = false;
							endpos = touch.position;
							CalSpeed=Speed (endpos);
							applyforce (CalSpeed);
						}
						break;

				}

		}// Input zero touch loop
	}

	void Reset (Vector2 position) {

		startTime = Time.time;
		strpos = position;

	}

	float Speed (Vector3 P2Vec) {

		endpos = P2Vec;
		endTime=Time.time;

		// The distance between the two screen points, each scaled to unit length, is divided by
		// the elapsed seconds.
		CalSpeed = Distance (strpos,endpos) / CalculateDifference (endTime, startTime);

		return CalSpeed;

	}

	void StopPhysics () {

		rb.useGravity = false;

	}

	void StartPhysics () {

		// isKinematic is cleared here because the collision handler can set it to freeze the ball.
		rb.isKinematic = false;
		rb.useGravity = true;

	}

	void applyforce (float speed) {
		StartPhysics ();

		// A speed outside MinSpeed..MaxSpeed is replaced by the fixed NewMinSpeed or NewMaxSpeed,
		// not by the bound itself.
		if (speed > MaxSpeed) {

			speed = NewMaxSpeed;

		} else if (speed < MinSpeed) {

			speed = NewMinSpeed;


		}
		float tanAngle;
		Vector3 Reqvec;

		tanAngle=SlopeEquation (strpos, endpos);

		Reqvec = NewXandNewY (tanAngle);

		// Example: an upward swipe gives angle 90 and direction (0,1,1), so the velocity is (0,
		// speed*power, speed*power).
		rb.velocity = Reqvec * speed*power;

	}

	float SlopeEquation (Vector3 P1, Vector3 P2) {

		float x, y;

		x = P2.x - P1.x;
		y = P2.y - P1.y;

		return TangenAngle (x, y);
	}

	float TangenAngle (float x, float y) {

		//radian*Mathf.Rad2Deg==degree
		return Mathf.Atan2 (y, x) * Mathf.Rad2Deg; 

	}

	Vector3 NewXandNewY (float tanAgle) {
		float x, y;
		Vector3 vec;

		y = Mathf.Sin (tanAgle * Mathf.Deg2Rad);
		x = Mathf.Cos (tanAgle * Mathf.Deg2Rad);

		// z stays 1, so every throw travels forward however the swipe is angled.
		vec = new Vector3 (x, y,1);

		return vec;
	}

	float CalculateDifference (float ValA, float ValB) {

		return Mathf.Abs (ValA - ValB);
	}

	float Distance (Vector3 v1, Vector3 v2) {

		return Mathf.Abs((v2.normalized-v1.normalized).magnitude);

	}

	void OnCollisionEnter (Collision Coll) {

		if (Coll.gameObject.name == "Ground") {
			GroundSound.Play ();
			// Between the two z thresholds, a ground contact only plays the sound.
			if (this.transform.position.z > -1.577) {
				rb.AddForce (Vector3.back * 5, ForceMode.Impulse);
			} else if (this.transform.position.z < -1.8) {
				rb.isKinematic = true;
			}

		} else if (Coll.gameObject.name == "StartPoint") {

			if (this.transform.position.y < 1f) {
				rb.isKinematic = true;
			} else {
				rb.velocity = new Vector3 (0, 0, 0);

			}

		} else if (Coll.gameObject.name == "Rim") {
			RimSound.Play ();
		} else if (Coll.gameObject.name == "BackWall" || Coll.gameObject.name == "BackWall text") {
			GroundSound.Play ();
		}

	} // Collision Loop


} // class
