/*
 * Makes a collectible point spin and bob up and down around its starting height, and lets other
 * scripts destroy it through GetRidOfMe.
 */
using UnityEngine;

public class PointScript : MonoBehaviour
{
    public float rotSpeed = 20f; //rot/sec
    public float bounceSpeed = 0.5f; //movement/frame(frame is a second since it is frame-independent)
    public float bounceHeight = 2f;
    private float startY;
    private float bounceDir;
    /// <summary>
    /// This is static, so every point reads and writes one shared direction flag, and each point's
    /// Start sets it back to true.
    /// </summary>
    private static bool moveUp;
    // Use this for initialization
    void Start()
    {

        bounceDir = bounceSpeed;
        startY = transform.position.y;
        moveUp = true;
    }

    // Update is called once per frame
    void Update()
    {
        // The direction flips only once the point goes past bounceHeight above or below startY.
        if (transform.position.y > startY + bounceHeight)
        {
            moveUp = false;
        }
        else if (transform.position.y < startY - bounceHeight)
        {
            moveUp = true;
        }

        if (moveUp)
        {
            bounceDir = bounceSpeed;
        }
        else
        {
            bounceDir = -bounceSpeed;
        }

        // Space.World keeps the bob vertical even though the rotation below keeps turning the
        // point's local axes.
        transform.Translate(0, bounceDir * Time.deltaTime, 0, Space.World);

        transform.Rotate(0, 0, rotSpeed * Time.deltaTime);
    }

    public void GetRidOfMe()
    {
        Destroy(gameObject);
    }
}
