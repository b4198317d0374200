/*
 * Moves the player sideways within the screen bounds, handles jumping and ducking, and reacts to
 * trigger contacts. Touching a Platform makes the player grounded and starts the game, touching a
 * Danger object ends it, and touching a Point adds one to the score and removes that point. The
 * static Up flag is updated from vertical velocity while the player is airborne, so other scripts
 * can tell a rising player from a falling one.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    public bool isGrounded;
    public float speed = 1f;
    public float jumpStrength = 5f;
    public bool ducking;
    /// <summary>
    /// PlatformScript reads this to turn off platform colliders while the player is rising.
    /// </summary>
    public static bool Up;
    /// <summary>
    /// Stays false until the first platform contact, and EventScript spawns nothing until then.
    /// </summary>
    public static bool gameStart;

    private Vector3 duck = new Vector3(1.8f, .9f, 1f);
    private Vector3 normal = new Vector3(1.8f, 1.8f, 1f);

    // Use this for initialization
    void Start()
    {
        isGrounded = false;
        Up = false;
        ducking = false;
        gameStart = false;
        // Uses GeneralScript.top, which GeneralScript.Start sets, to place the player three units
        // above the top edge so the player drops onto the platforms.
        transform.position = new Vector3(0f, GeneralScript.top + 3f, -0.003f);
    }

    // Update is called once per frame
    void Update()
    {
        CheckUp();
        if (Input.GetButtonDown("Duck") && isGrounded && !ducking)
        {
            Duck();
        }
        else if (Input.GetButtonUp("Duck") && ducking)
        {
            // Undoes Duck: the y scale goes from 0.9 back to 1.8, and the position rises by 0.45,
            // half of that change.
            ducking = false;
            transform.localScale = normal;
            transform.position = new Vector3(transform.position.x, transform.position.y + 0.45f, transform.position.z);
            
        }

        Jump();

        // GetAxis returns a value from -1 to 1, so speed is in world units per second.
        float move = Input.GetAxis("Horizontal") * Time.deltaTime * speed;

        transform.Translate(move, 0, 0);

        if(transform.position.x > GeneralScript.right){
            transform.position = new Vector3(GeneralScript.right, transform.position.y, transform.position.z);
        }else if(transform.position.x < GeneralScript.left){
            transform.position = new Vector3(GeneralScript.left, transform.position.y, transform.position.z);
        }
    }

    void Jump()
    {
        // No jump is allowed while ducking or while Up is still set from a rise.
        if (Input.GetButtonDown("Jump") && isGrounded && !ducking && !Up)
        {
            gameObject.GetComponent<Rigidbody>().AddForce(new Vector2(0f, jumpStrength), ForceMode.Impulse);
        }
    }

    void Duck()
    {
        transform.localScale = duck;
        transform.position = new Vector3(transform.position.x, transform.position.y - .45f, transform.position.z);
        ducking = true;
    }

    void CheckUp(){ //bool checks if the player has crossed the yVelocity = 0 mark. Used for platforms
        // Up changes only while airborne; on the ground it keeps its last value.
        if(!isGrounded){
            if(GetComponent<Rigidbody>().velocity.y > 0){
                Up = true;
            }else{
                Up = false;
            }
        }
    }

    private void OnTriggerEnter(Collider other){
        if(other.tag.Equals("Platform")){
            isGrounded = true;
            gameStart = true;
        }
        if(other.tag.Equals("Danger")){
            GeneralScript.GameOver = true;
        }
        if(other.tag.Equals("Point")){
            GameObject.Find("Main Camera").GetComponent<GeneralScript>().score += 1;
            other.GetComponent<PointScript>().GetRidOfMe();
        }
    }

    /// <summary>
    /// Leaving a platform trigger clears isGrounded, which lets CheckUp update Up again.
    /// </summary>
    private void OnTriggerExit(Collider other){
        if(other.tag.Equals("Platform")){
            isGrounded = false;
        }
    }
}
