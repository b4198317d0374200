using UnityEngine;

public class PlatformScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Platforms turn solid only while the player is falling, so the player can jump up through
        // them and land on top.
        if(PlayerScript.Up){
            gameObject.GetComponent<BoxCollider>().enabled = false;
        }else{
            gameObject.GetComponent<BoxCollider>().enabled = true;
        }

    }
}
