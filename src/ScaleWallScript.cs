/*
 * Drives a wall event that enters at the bottom of the screen from a randomly chosen side and
 * crosses at constant speed. The wall grows taller as it travels toward the centre and shrinks
 * once past it. After it passes the opposite screen edge, it increments EventScript.currIndex,
 * which lets the next event spawn, and destroys itself.
 */
using UnityEngine;

public class ScaleWallScript : MonoBehaviour
{
    private float speedDir;
    public float yScale = 0.5f;
    public float speed = 2.5f;
    private bool fromLeft;



    // Use this for initialization
    void Start()
    {
        // With int arguments, Random.Range(0, 2) returns 0 or 1, so exactly one of the branches
        // below runs.
        int coinflip = Random.Range(0, 2);

        if (coinflip == 1)
        {
            fromLeft = true;
            speedDir = speed;
            // Starting 10 units past the edge gives a lead-in before the wall comes into view.
            transform.position = new Vector3(GeneralScript.left - 10, GeneralScript.bottom, -0.004f);
        }
        else if (coinflip == 0)
        {
            fromLeft = false;
            speedDir = -speed;
            transform.position = new Vector3(GeneralScript.right + 10, GeneralScript.bottom, -0.004f);
        }
       
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(speedDir * Time.deltaTime, 0, 0);
        if(fromLeft){
            // With speed 2.5 and yScale 0.5, the wall gains 0.2 of scale for each unit it travels
            // before x = 0 and loses the same amount for each unit after it.
            if(transform.position.x < 0){
                transform.localScale += new Vector3(0, yScale * Time.deltaTime, 0); //grow
            }else{
                transform.localScale -= new Vector3(0, yScale * Time.deltaTime, 0); //shrink
            }
            // The exit check uses the far screen edge itself, not a point beyond it.
            if(transform.position.x > GeneralScript.right){
                EventScript.currIndex++;
                Destroy(gameObject);
            }
        }else{
            if(transform.position.x > 0){
                transform.localScale += new Vector3(0, yScale * Time.deltaTime, 0); //grow
            }else{
                transform.localScale -= new Vector3(0, yScale * Time.deltaTime, 0); //shrink
            }
            if(transform.position.x < GeneralScript.left){
                EventScript.currIndex++;
                Destroy(gameObject);
            }
        }
    }
}
