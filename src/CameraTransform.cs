using UnityEngine;

public class CameraTransform : MonoBehaviour
{
    /// <summary>
    /// The delay to check if user made a double click 
    /// </summary>
    private float delay = 0.3f;

    //--------------------------------\\

    /// <summary>
    /// keeps track of the mouse position
    /// </summary>
    private Vector3 dragOrigin;


    /// <summary>
    /// keeps track of the time of a one click touch
    /// </summary>
    private float temps;


    /// <summary>
    /// ktrack if click is pressed once
    /// </summary>
    private bool one_click;


    /// <summary>
    /// ktrack for moving
    /// </summary>
    private bool moving;


    /// <summary>
    /// track for rotating
    /// </summary>
    private bool rotating;


    /// <summary>
    /// The timer to check the double click, used for getting the delay
    /// </summary>
    private float timer_for_double_click;

    public bool selected;
    // Update is called once per frame
    void Update ()
    {
    	if(!selected)
    	{
    		return;
    	}
    

        // First press starts a drag. A second press within the delay switches to rotating, and
        // dragOrigin stays at the first press.
        if (Input.GetMouseButtonDown(0))
        {
            if (!one_click)
            {
                one_click = true;
                timer_for_double_click = Time.time;
                dragOrigin = Input.mousePosition;
                moving = true;
                rotating = false;
            }
            else
            {
                one_click = false;
                moving = false;
                rotating = true;
            }
        }

        if (one_click)
        {
            // Once the delay passes, the next press counts as a new first click.
            if (Time.time - timer_for_double_click > delay)
                one_click = false;
        }

        if (!Input.GetMouseButton(0)) return;
        // The offset is measured from the press point, not the last frame, so speed grows with
        // drag distance. A quarter-screen drag right gives x 0.25 and moves -0.5 on x every frame.
        Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition - dragOrigin);
        Vector3 move = new Vector3(-pos.x * 2, 0, -pos.y * 2);

        if (moving)
            transform.Translate(move, Space.World);
        
        if (rotating)
        {
            // Pivots around a ground point 10 units ahead on z.
            Vector3 Target_Pos = new Vector3(transform.position.x, 0, transform.position.z + 10);
            // Offsets under 0.05 of the viewport are ignored. A horizontal drag takes priority and
            // turns at 50 × offset degrees per second.
            if (pos.x >= 0.05f || pos.x <= -0.05f)
                transform.RotateAround(Target_Pos, Vector3.up, 50 * pos.x * Time.deltaTime);
            else if (pos.y >= 0.05f || pos.y <= -0.05f)
                transform.Rotate(Vector3.right * 50 * pos.y * Time.deltaTime);
        }
    }
}
