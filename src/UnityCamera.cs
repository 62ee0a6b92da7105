/*
 * Places the main camera from a game position and a zoom. Init must run before UpdateCamera,
 * because it sets the field of view and the overlay camera's size from the screen ratio.
 */
using UnityEngine;

public class UnityCamera : MonoBehaviour
{
	public const float DEFAULT_RATIO = 1.5f;
	private const float CAM_CENTER_X = 0f;
	private const float CAM_CENTER_Y = 0f;
	private const float CAM_CENTER_Z = -535f;
	private const float CAM_SMOOTHING_IN = 0.1f;
	private const float CAM_SMOOTHING_OUT = 0.9f;
	
    public Camera the_camera;
	
    public Vector3 cam_position;
    public Vector3 cam_focus;
    public Quaternion cam_rotation;
	
    public Camera overlay_camera;
	
	public float default_fov;
	public float camera_menu_game;
	
	public float camera_dist_mod = 1f;
	
	public void Init(float ratio, bool ipad)
	{
		the_camera = GetComponent<Camera>();
		// The FOV is scaled by the fourth root of 1.5/ratio: a ratio of 1.5 keeps 65°, and 16:9
		// gives about 62.3°.
		default_fov = 65f * Mathf.Sqrt(Mathf.Sqrt(DEFAULT_RATIO / ratio));
		camera.fov = default_fov;
		
		overlay_camera = GameObject.Find("Overlay Camera").GetComponent<Camera>();
		overlay_camera.orthographicSize = (ipad == false) ? 320f : 384f;
		
		cam_position = the_camera.transform.position;
		cam_rotation = the_camera.transform.rotation;
	}
	
	public void UpdateCamera(Vector2 position, float zoom)
	{
		cam_position.x = cam_focus.x = position.x;
		cam_position.y = cam_focus.y = -position.y;
		
		cam_focus.z = 0f;
		// Zoom 1 puts the camera at z -535; zoom 2 halves the distance to -267.5.
		cam_position.z = CAM_CENTER_Z * (1f / zoom);
		
		camera.transform.position = cam_position;
		
		camera.fov = default_fov;
	}
	
}
