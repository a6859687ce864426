/*
 * Moves the player by writing the transform from raw axis input and turns it toward the move
 * direction. Jumps set the rigidbody's vertical velocity. Grounding comes from a one-unit downward
 * raycast on the ground layer each frame. A coyote timer, refilled while grounded, lets a jump
 * still start briefly after the ground is left. Extra gravity is added as an acceleration in
 * FixedUpdate.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField] private float speed;
    [SerializeField] private float rotationSpeed;
    [SerializeField] private float jumpForce;
    [SerializeField] private float gravity;
    [SerializeField] private float coyoteTime = 0.1f;
    
    // Debug
    public float timeSinceLastJump = 0f;
    public float coyoteTimer = 0f;

    [SerializeField] private LayerMask groundLayer;
    
    private Rigidbody rb;
    private bool isGrounded = true;
    
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        TickTimeSinceLastJump();
        // For 0.1 s after a jump the timer is not ticked, so it cannot refill while the ray still
        // sees the ground just after takeoff.
        if (timeSinceLastJump > 0.1f) TickCoyoteTimer();
        
        Move();
        CheckCanJump();
        
        if (Input.GetKeyDown(KeyCode.Space))
        {
            TryJump();
        }
    }
    
    void FixedUpdate()
    {
        ApplyGravity();
    }

    void TickTimeSinceLastJump()
    {
        timeSinceLastJump += Time.deltaTime;
    }

    void TickCoyoteTimer()
    {
        if (isGrounded)
        {
            coyoteTimer = coyoteTime;
        }
        else coyoteTimer -= Time.deltaTime;
    }

    private void Move()
    {
        float moveInputX = Input.GetAxisRaw("Horizontal");
        float moveInputZ = Input.GetAxisRaw("Vertical");
        
        Vector3 movementDirection = new Vector3(moveInputX, 0, moveInputZ);
        
        // Normalising keeps diagonals as fast as straight moves: (1,0,1) becomes length 1, not
        // about 1.41.
        transform.position += movementDirection.normalized * (speed * Time.deltaTime);

        if (movementDirection != Vector3.zero) FaceMovementDirection(movementDirection);
    }

    void FaceMovementDirection(Vector3 direction)
    {
        Quaternion rotation = Quaternion.LookRotation(direction);
        
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationSpeed);
    }
    
    void TryJump()
    {
        // Jumping is gated only by the coyote timer. The timer stays above zero for up to
        // coyoteTime seconds after the ray last hit.
        if (coyoteTimer <= 0) return;
        
        rb.linearVelocity = new Vector3(rb.linearVelocity.x, jumpForce, rb.linearVelocity.z);
        isGrounded = false;
        timeSinceLastJump = 0f;
        coyoteTimer = 0f;
    }

    private void ApplyGravity()
    {
        rb.AddForce(Vector3.down * gravity, ForceMode.Acceleration);
    }

    private void CheckCanJump()
    {
        isGrounded = Physics.Raycast(transform.position, Vector3.down, 1f, groundLayer);
    }
}
