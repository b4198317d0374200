/*
 * Spawns a wave of shurikens on one randomly chosen side, scattered across a band one screen
 * half-width wide that starts one screen width beyond that edge. The group object moves at the
 * shurikens' shared speed. When it crosses the far edge, it increments EventScript.currIndex,
 * which ends the event, and destroys itself. Each shuriken reads the static fromLeft set here to
 * pick its own direction.
 */
using UnityEngine;

public class ShurikenGroupScript : MonoBehaviour
{
    public int numShurikens;
    public GameObject shuriken;
    private GameObject[] shurikenList;
    /// <summary>
    /// Every ShurikenScript reads this in its Start, and both branches set it before creating any
    /// shuriken.
    /// </summary>
    public static bool fromLeft; //global

    // Use this for initialization
    void Start()
    {
        shurikenList = new GameObject[numShurikens];
        int coinflip = Random.Range(0, 2);

        if(coinflip == 1){
            fromLeft = true;
            // The group starts at the outermost possible spawn x, so by the time it crosses the
            // far edge, every shuriken moving at the same speed is already past it.
            transform.position = new Vector3(GeneralScript.left*3, 0, -.004f);
            for (int i = 0; i < shurikenList.Length; i++)
            {
                // A float Random.Range includes both ends, so with a half-width of 10, x falls
                // between -30 and -10.
                float shurikenX = Random.Range(GeneralScript.left * 3, GeneralScript.left); //left
                // The integer range gives 0 to 4, so y is one of -2, 0.5, 3, 5.5 or 8.
                float shurikenY = Random.Range(0, 5) * 2.5f - 2; //one of five platform. subtract 2 to account for bug 
                shurikenList[i] = Instantiate(shuriken, new Vector3(shurikenX, shurikenY, -.004f), transform.rotation);
            }
        }else if(coinflip == 0){
            fromLeft = false;
            transform.position = new Vector3(GeneralScript.right*3, 0, -.004f);
            for (int i = 0; i < shurikenList.Length; i++)
            {
                float shurikenX = Random.Range(GeneralScript.right, GeneralScript.right * 3); //right
                float shurikenY = Random.Range(0, 5) * 2.5f - 2; //one of five platform. subtract 2 to account for bug
                shurikenList[i] = Instantiate(shuriken, new Vector3(shurikenX, shurikenY, -.004f), transform.rotation);
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Moves by the static speed that each shuriken sets, so the group keeps pace with its
        // shurikens.
        transform.Translate(ShurikenScript.speedDir * Time.deltaTime, 0, 0);
        if(fromLeft && transform.position.x > GeneralScript.right){
            EventScript.currIndex++;
            Destroy(gameObject);
        }else if(!fromLeft && transform.position.x < GeneralScript.left){
            EventScript.currIndex++;
            Destroy(gameObject);
        }

    }
}
