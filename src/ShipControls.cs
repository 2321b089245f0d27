/*
 * Moves the player ship inside a clamped box and fires paired lasers on Jump with a reload delay.
 * It reports hits to the GameManager: a meteor costs two seconds and slows the world, and anything
 * else grants two.
 */
using UnityEngine;

public class ShipControls : MonoBehaviour
{
    public float speed = 10f;
    public float xLimit = 7f;
    public float yLimit = 7f; 
    public float reloadTime = .5f;
    private GameManager gameManager;

    public GameObject laserPrefab;
    public AudioSource fire;

    private bool superSpeed = false;

    private float elapsedTime;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        elapsedTime += Time.deltaTime;

        float inputX = Input.GetAxis("Horizontal");
        transform.Translate(inputX*speed*Time.deltaTime, 0, 0);
        float inputY = Input.GetAxis("Vertical");
        transform.Translate(0, inputY*speed*Time.deltaTime, 0);

        //Clamp the position of the spaceship to effectively stop it from moving off the bounds of the screen
        Vector3 position = transform.position;
        position.x = Mathf.Clamp(position.x, -xLimit, xLimit);
        position.y = Mathf.Clamp(position.y, -yLimit, yLimit);
        // Clamping to the range 0..0 always gives 0, so the ship stays on the z = 0 plane.
        position.z = Mathf.Clamp(position.y, 0, 0);
        transform.position = position;

        //Super fast movement while left shift is held
        if(Input.GetKey(KeyCode.LeftShift)){
            superSpeed = true;
        }else{
            superSpeed = false;
        }

        // Speed is overwritten every frame, so an inspector value is replaced by 10 or 15.
        if(superSpeed){
            speed = 15f;
        }else{
            speed = 10f;
        }
        

        //Fire
        if(Input.GetButtonDown("Jump") && elapsedTime > reloadTime && Time.timeScale > 0){
            // elapsedTime counts scaled time, so the 0.5 s reload stretches while the world is
            // slowed, and timeScale 0 after game over blocks firing.
            DoubleFire();
        } 
        
    }

    private void DoubleFire(){
        Vector3 offSetOne = transform.position;
        Vector3 offSetTwo = transform.position;
        // Lasers spawn 0.25 left and right of the ship and 0.5 ahead on z.
        offSetOne += new Vector3(-.25f, 0, 0.5f);
        offSetTwo += new Vector3(0.25f, 0, 0.5f);

        Instantiate(laserPrefab, offSetOne, Quaternion.identity);
        Instantiate(laserPrefab, offSetTwo, transform.rotation);
        fire.Play();

        elapsedTime = 0f;
    }

    void OnTriggerEnter(Collider other){
        // The tag can still be read after this call because Destroy takes effect at the end of the
        // frame.
        Destroy(other.gameObject);
        if(other.gameObject.tag == "Meteor"){
            gameManager.SlowWorldDown();
            gameManager.AdjustTime(-2);
        }
        else{
            gameManager.AdjustTime(2f);
        }
    }
}
