/*
 * Mouse-driven throw: pressing records the pointer, and releasing sets the ball's velocity to the
 * cosine and sine of the swipe angle, with z 1, times 10. Swipe length and time are ignored.
 */
using UnityEngine;

public class test : MonoBehaviour {

	private Vector3 strpos;
	private Vector3 endpos;
	private Vector3 MousePos;

	public GameObject Ball;

	public Rigidbody rb;


	void Start () {
		rb = Ball.GetComponent<Rigidbody> ();
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			strpos = Input.mousePosition;
		}

		if (Input.GetMouseButtonUp (0)) {

			endpos = Input.mousePosition;
			Cal (strpos, endpos);
		}
	}


	void Cal (Vector3 strposs,Vector3 endposs) {

		float x, y, angle;
		Vector3 newvc;

		x=endposs.x-strposs.x;
		y=endposs.y-strposs.y;

		angle = Mathf.Atan2 (y, x)*Mathf.Rad2Deg;

		print ("angle is " + angle);

		y = Mathf.Sin (angle*Mathf.Deg2Rad);

		x = Mathf.Cos (angle*Mathf.Deg2Rad);

		// Example: a drag straight right gives angle 0 and velocity (10,0,10).
		newvc = new Vector3 (x,y,1);

		moveball (newvc);

	}

	void moveball (Vector3 nv) {

		print ("nev vc is "+nv);

		rb.velocity = nv *10f ;
	}



}
