using UnityEngine;

/// <summary>
/// Sets the height to YPosition once on start and keeps x and z.
/// </summary>
public class DesiredPosition : MonoBehaviour
{
	public float YPosition = 0.5f;

	// Start is called before the first frame update
	private void Start()
	{
		transform.position = new Vector3(transform.position.x, YPosition, transform.position.z);
	}
}
