using UnityEngine;

public class CameraZoom : MonoBehaviour
{
    new private Camera camera;
    private float minFov = 2f;
    private float maxFov = 12f;
    private float perspectiveZoomSpeed = 0.05f;        // The rate of change of the field of view in perspective mode.
    private float orthoZoomSpeed = 0.051f;        // The rate of change of the orthographic size in orthographic mode.

    void Start ()
    {
        camera = Camera.main;
    }

    /// <summary>
    /// The caller must ensure at least two touches are active.
    /// </summary>
    public void Zoom()
    {
        // Store both touches.
        Touch touchZero = Input.GetTouch(0);
        Touch touchOne = Input.GetTouch(1);

        // Find the position in the previous frame of each touch.
        Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
        Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

        // Find the magnitude of the vector (the distance) between the touches in each frame.
        float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
        float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

        // Find the difference in the distances between each frame.
        float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

        // If the camera is orthographic...
        if (camera.orthographic)
        {
            // ... change the orthographic size based on the change in distance between the touches.
            camera.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;

            // Keep the orthographic size between 1.5 and 12.
            camera.orthographicSize = Mathf.Clamp(camera.orthographicSize, 1.5f, 12f);
        }
        else
        {
            // Otherwise change the field of view based on the change in distance between the touches.
            camera.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;

            // Clamp the field of view to make sure it's between 1.5 and 12.
            camera.fieldOfView = Mathf.Clamp(camera.fieldOfView, 1.5f, maxFov);
        }
    }
}
