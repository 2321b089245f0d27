using UnityEngine;

public class Laser : MonoBehaviour
{
    public float speed = 3f;
    private GameManager gameManager;

    private Rigidbody rigidBody;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
        rigidBody = GetComponent<Rigidbody>();
        // Velocity is set once, and Update also moves the laser directly by speed each 1/60 s of
        // scaled time.
        rigidBody.velocity = new Vector3(0, 0, speed);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += new Vector3(0, 0, speed * Time.deltaTime * 60);
        speed += 0.001f * Time.deltaTime * 60;
    }

    /// <summary>
    /// Both hit handlers do the same work, so the laser counts hits whether the collider is a
    /// trigger or not.
    /// </summary>
    void OnCollisionEnter(Collision other){
        if(other.gameObject.tag == "Meteor"){
            gameManager.AddScore(1);
            gameManager.AdjustTime(1f);
            Destroy(other.gameObject);
            Destroy(gameObject);
        }else if(other.gameObject.tag == "PowerUp"){
            gameManager.AdjustTime(5f);
            Destroy(other.gameObject);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Untagged objects are ignored and the laser keeps going.
    /// </summary>
    void OnTriggerEnter(Collider other){
        if(other.gameObject.tag == "Meteor"){
            gameManager.AddScore(1);
            gameManager.AdjustTime(1f);
            Destroy(other.gameObject);
            Destroy(gameObject);
        }else if(other.gameObject.tag == "PowerUp"){
            gameManager.AdjustTime(5f);
            Destroy(other.gameObject);
            Destroy(gameObject);
        }
    }
}
