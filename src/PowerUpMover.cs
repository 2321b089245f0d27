using UnityEngine;

public class PowerUpMover : MonoBehaviour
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
        transform.position += new Vector3(0, 0, speed * Time.deltaTime * 60);
        // Power-ups speed up five times faster than meteors do.
        speed -= 0.005f * Time.deltaTime * 60;
    }
}
