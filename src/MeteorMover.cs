using UnityEngine;

public class MeteorMover : MonoBehaviour
{
    public float speed = -0.2f;
    private Rigidbody rigidBody;

    // Start is called before the first frame update
    void Start()
    {
        rigidBody = GetComponent<Rigidbody>();
        rigidBody.velocity = new Vector3(0, 0, speed);
    }

    // Update is called once per frame
    void Update()
    {
        // Speed is added once per frame with no deltaTime, so the drift depends on frame rate and
        // adds to the rigidbody velocity set in Start.
        transform.position += new Vector3(0, 0, speed);
        speed -= 0.001f;
    }
}
