/*
 * Moves and spins one shuriken across the screen in the direction its group chose, and destroys it
 * once it passes the far edge.
 */
using UnityEngine;

public class ShurikenScript : MonoBehaviour
{
    public float turnSpeed = 20f;
    public float speed = 0.2f;

    private float turnDir;
    /// <summary>
    /// This is static, so every shuriken writes the same value in Start, and ShurikenGroupScript
    /// moves the whole group by it.
    /// </summary>
    public static float speedDir;

    private static bool fromLeft;
    // Use this for initialization
    void Start()
    {
        if (ShurikenGroupScript.fromLeft)
        {
            speedDir = speed;
            // A negative z rotation is clockwise, so a shuriken moving right spins clockwise and
            // one moving left spins the other way.
            turnDir = -turnSpeed;
        }
        else
        {
            speedDir = -speed;
            turnDir = turnSpeed;
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, 0, turnDir * Time.deltaTime);
        // World space keeps the shuriken travelling horizontally while it spins.
        transform.Translate(speedDir * Time.deltaTime, 0, 0, Space.World);
        if(ShurikenGroupScript.fromLeft && transform.position.x > GeneralScript.right){
            Destroy(gameObject);
        }else if (!ShurikenGroupScript.fromLeft && transform.position.x < GeneralScript.left){
            Destroy(gameObject);
        }
    }
}
