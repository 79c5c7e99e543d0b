/*
 * First-person controls: the mouse turns the body left and right and tilts the main camera up and
 * down, and input moves the body through its NavMeshAgent. Cursor lock doubles as pause, since
 * controls run and the PAUSED label hides only while the cursor is locked. LockControls blocks
 * movement but not looking.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour 
{
	public float mouseSensitivity = 2.0f;

	public float moveSpeed = 3.0f;
	public float sprintMultiplier = 2.0f;
	public bool allowNoClip = false;
	
	Vector3 moveDir = Vector3.zero;
	bool lockControls = false;
	
	bool noClip = false;

	NavMeshAgent agent;
	
	// Use this for initialization
	void Start () 
	{
		Screen.lockCursor = true;
		agent = GetComponent<NavMeshAgent>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// P or Escape toggles the lock, pausing or resuming.
		if (Input.GetKeyDown(KeyCode.P) || Input.GetKeyDown(KeyCode.Escape))
			Screen.lockCursor = !Screen.lockCursor;
			
		if (Screen.lockCursor)
		{
			CameraControls();
			
			MovementControls();
			
			// no clip
			if (Input.GetKeyDown(KeyCode.V) && allowNoClip)
			{
				noClip = !noClip;
				// The controller and the agent are disabled in no-clip so it can leave the level.
				GetComponent<CharacterController>().enabled = !noClip;
				agent.enabled = !noClip;
			}
		}
	}
	
	void OnGUI()
	{
		if (!Screen.lockCursor)
		{
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.skin.label.fontSize = 32;
			GUI.Label(new Rect(0,0,Screen.width, Screen.height), "PAUSED");
		}
	}
	
	void CameraControls()
	{
		// rotate camera
		float _yRot = this.transform.eulerAngles.y;
		_yRot += Input.GetAxis("Mouse X") * mouseSensitivity;
		transform.rotation = Quaternion.Euler(new Vector3(0f, _yRot, 0f));
		
		// look up/down
		float _xRot = Camera.main.transform.eulerAngles.x;
		_xRot -= Input.GetAxis("Mouse Y") * mouseSensitivity;
		// Pitch goes on the camera's local rotation, so it stacks on the body yaw set just above.
		Camera.main.transform.localRotation = Quaternion.Euler(new Vector3(_xRot, 0f, 0f));
		
	}
	
	public void LockControls(bool enabled)
	{
		lockControls = enabled;
	}
	
	void MovementControls()
	{
		if (lockControls)
			return;
		
		if (noClip)
		{
			moveDir = new Vector3(Input.GetAxisRaw ("Horizontal"), 0, Input.GetAxisRaw ("Vertical"));
			// No-clip flies along the camera's facing, vertical included, at 15 units per second
			// regardless of moveSpeed.
			moveDir = Camera.main.transform.rotation * moveDir.normalized * Time.deltaTime * 15f;
			
			gameObject.transform.position += moveDir;
			return;
		}
		
		Vector3 targetdir = transform.rotation * new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));	
		// Diagonal input can reach a length of about 1.41, so it is scaled back to 1 to keep
		// diagonals from being faster.
		if (targetdir.magnitude > 1) targetdir = targetdir.normalized;
		moveDir.x = targetdir.x;
		moveDir.z = targetdir.z;
		
		if (Input.GetKey(KeyCode.LeftShift))
		{
			// Sprint scales only the horizontal parts. With the defaults, 3 units per second
			// becomes 6.
			moveDir = new Vector3(moveDir.x * sprintMultiplier, moveDir.y, moveDir.z * sprintMultiplier);
		}
		
		// Moving through the agent keeps the body on the navigation mesh.
		agent.Move(moveDir * Time.deltaTime * moveSpeed);
	}
}
