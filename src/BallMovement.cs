/*
 * Drags the ball with the pointer and throws it on release. Press records position and time, drag
 * moves the ball and restarts the timer when the pointer stops, and release turns direction change
 * per second into a launch speed.
 */
using UnityEngine;

public class BallMovement : MonoBehaviour {
    Rigidbody rb ;
    public float power;
    Vector3 strpos;
    Vector3 endpos;
    float startTime;
    float endTime;
    float totalTime;
    Vector3 MousePos;
    /// <summary>
    /// Lets the timer restart only once per pause, until the pointer moves again.
    /// </summary>
    bool flag ;
    public float MouseSensivity;
    float Magnitude;
    // Use this for initialization
    void Start () {
        flag=true;
        rb=gameObject.GetComponent<Rigidbody>();
	}
	// Update is called once per frame
    void Update() { }
   
    void OnMouseUp()
    {
        endpos = Input.mousePosition;
        endTime = Time.time;
        totalTime = endTime -startTime;
        float dis= Distance(strpos, endpos);
        float s = dis / totalTime;

        applyforce(s);
    }
    
    void OnMouseDown()
    {
        startTime = Time.time;
        strpos = Input.mousePosition;
        endpos = strpos;

    }
    void OnMouseDrag()
    {   
        endpos = Input.mousePosition;
        // An unchanged direction gap from the press point since last frame means the pointer held
        // still.
        if(CheckMagnitude(strpos,endpos)==Magnitude)
        {
            if (flag)
            {
                startTime = Time.time;
                strpos = Input.mousePosition;
                print("if condition " + CheckMagnitude(strpos,endpos));
                flag=false;
            }
        }
        else
        {
            flag=true;
            print("else condition "+ CheckMagnitude(strpos,endpos));  
        }
        Magnitude = CheckMagnitude(strpos, endpos);
        MousePos=Input.mousePosition;
        // ScreenToWorldPoint needs a depth, so the ball sits ten units before the camera.
        MousePos.z=10;
        transform.position=Camera.main.ScreenToWorldPoint(MousePos);
    }
  
    void applyforce(float speed)
    {
       
        if (speed > 0.2)
        {
            print("speed is " + speed);
            Vector3 upforce = new Vector3(0, 1, 0);
            // Forward (0,0,1), speed 2, power 5 give velocity (0,10,10); speeds up to 0.2 use 0.1.
            rb.velocity = (Camera.main.transform.forward + upforce) * speed * power;
        }
        else
        {
            Vector3 upforce = new Vector3(0, 1, 0);
            rb.velocity = (Camera.main.transform.forward + upforce) * 0.1f * power;
        }
    }
    float RadianToDegree(float radian)
    {
       
        return radian*Mathf.Rad2Deg;
    }
    float DegreeToRadian(float degree)
    {
        return degree *Mathf.Deg2Rad;
    }
    Vector3 GetForceFrom(Vector3 fromPos, Vector3 toPos)
    {
        Vector3 direction = toPos - fromPos;
        return direction;
    }
   float Distance(Vector3 v1,Vector3 v2)
    {
        // Measures the change in direction of the two positions from the screen origin, not pixel
        // spacing, so it ranges 0 to 2.
        return Mathf.Abs((v2.normalized - v1.normalized).magnitude);
    }
   float CheckMagnitude(Vector3 v1, Vector3 v2)
   {
       return Mathf.Abs((v1.normalized - v2.normalized).magnitude);
   }
}
