using UnityEngine;

/// <summary>
/// Physics-driven first-person walker for previews: it moves only while touching something and
/// applies its own gravity.
/// </summary>
[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(Rigidbody))]
public class PreviewFPSController : MonoBehaviour {
	bool _isAlive = true;

    #region 旧编辑器script参数

    public float personHeight = 1.57f; // 角色高度
    public float speed = 5.0f; // 移动速度
    public float gravity = 10.0f; // 重力
    public float maxVelocityChange = 10.0f; // 每次最大速度变化
    public bool canJump = true; // 是否可以跳跃
    public float jumpHeight = 1.0f; // 跳跃高度
    public Vector3 bornVector = new Vector3(1, 5, 1); // 出生位置

        private CapsuleCollider _capCollider;            // Capsule collider
        private bool _isGrounded = false;               // Are we grounded?
    float _rotationX = 0;

    private Vector3 bornPosition; // 出生位置
    private Vector3 bornUp; // 出生时的上方向
    private Vector3 bornRight; // 出生时的右方向

    /// <summary>
    /// Restores the spawn position and orientation but leaves the Rigidbody velocity as it is.
    /// </summary>
    void OnGUI() {
        if (GUILayout.Button("Reset", GUILayout.Height(40))) {
            transform.position = bornPosition;
            transform.up = bornUp;
            transform.right = bornRight;
            
            }
       
    }

	void Awake () {
		// Make the rigid body not change rotation
		GetComponent<Rigidbody>().freezeRotation = true;
		// Built-in gravity is turned off because FixedUpdate applies its own, scaled by mass.
		GetComponent<Rigidbody>().useGravity = false;
	}

	void FixedUpdate () {
		// Set by OnCollisionStay during the previous physics step. Any contact counts, including
		// walls.
		if (_isGrounded) {
			// Calculate how fast we should be moving
			Vector3 targetVelocity = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			targetVelocity = transform.TransformDirection(targetVelocity);
			targetVelocity *= speed;

			// Apply a force that attempts to reach our target velocity
			Vector3 velocity = GetComponent<Rigidbody>().velocity;
			Vector3 velocityChange = (targetVelocity - velocity);
			// Caps the per-step change on x and z. y is zeroed so steering never fights gravity or
			// a jump.
			velocityChange.x = Mathf.Clamp(velocityChange.x, -maxVelocityChange, maxVelocityChange);
			velocityChange.z = Mathf.Clamp(velocityChange.z, -maxVelocityChange, maxVelocityChange);
			velocityChange.y = 0;
			// VelocityChange ignores mass, so the clamp is in m/s.
			GetComponent<Rigidbody>().AddForce(velocityChange, ForceMode.VelocityChange);

			// Jump
			if (canJump && Input.GetButton("Jump")) {
				// Overwrites vertical speed. While the button is held, it jumps again on every
				// grounded step.
				GetComponent<Rigidbody>().velocity = new Vector3(velocity.x, CalculateJumpVerticalSpeed(), velocity.z);
			}
		}

		// We apply gravity manually for more tuning control
		GetComponent<Rigidbody>().AddForce(new Vector3 (0, -gravity * GetComponent<Rigidbody>().mass, 0));

		// Cleared every step, so control stops within one step of losing contact.
		_isGrounded = false;
	}

	void OnCollisionStay () {
		_isGrounded = true;    
	}

	/// <summary>
	/// From v² = 2gh. The defaults h = 1 and g = 10 give about 4.47 m/s.
	/// </summary>
	float CalculateJumpVerticalSpeed () {
		// From the jump height and gravity we deduce the upwards speed 
		// for the character to reach at the apex.
		return Mathf.Sqrt(2 * jumpHeight * gravity);
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
		    // Escape always unlocks the cursor, and F1 toggles the lock.
		    Screen.lockCursor = false;
		}
		if (Input.GetKeyDown(KeyCode.F1)) {
		    Screen.lockCursor = !Screen.lockCursor;
		}
	}

    void Start ()
    {
        // Get the _capCollider component.
        _capCollider = GetComponent<CapsuleCollider>();

        // Set the character's size.
        _capCollider.center = new Vector3(0,0,0);
        // The center is at the origin, so the pivot sits at mid-height of the capsule.
        _capCollider.height = personHeight;
        
		
		// The spawn pose is stored after this move for the Reset button.
		transform.position = bornVector;
		
        bornPosition = transform.position;
        bornUp = transform.up;
        bornRight = transform.right;

		Screen.lockCursor = true;
    }

	private static float distance = 50f;
	private static float threshold = 0.04f;
    /// <summary>
    /// Sphere cast down from one radius above the pivot, up to 50 units on the interactive mask. It
    /// counts as ground only within 0.04.
    /// </summary>
    bool IsGround()
    {
        float distToGround = _capCollider.radius;
        Vector3 pos = transform.position + Vector3.up * distToGround;
        RaycastHit rayHit;
        if (Physics.SphereCast(pos, distToGround, Vector3.down, out rayHit,
            distance, LayerUtil.GetBattleInteractiveLayerMask()))
        {
            if (rayHit.distance <= threshold)
            {
                return true;
            }
        }

        return false;
    }

    bool IsGrounded()
    {
        // A plain ray from the pivot against the default layers, with the same 0.04 threshold.
        Ray ray = new Ray(transform.position, Vector3.down);
        RaycastHit rayHit = new RaycastHit();
        if (Physics.Raycast(ray, out rayHit, 50))
        {
            if (rayHit.distance <= threshold)
            {
                return true;
            }
        }

        return false;
    }
    #endregion
}
