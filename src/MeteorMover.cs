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
        // Speed is added once each 1/60 s of scaled time, and adds to the rigidbody velocity set in
        // Start.
        transform.position += new Vector3(0, 0, speed * Time.deltaTime * 60);
        speed -= 0.001f * Time.deltaTime * 60;
    }
}
