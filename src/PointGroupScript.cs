/*
 * Spawns eight collectible points at fixed positions, and can remove whichever of them are still
 * present along with itself. EventScript makes one group per event and removes the previous group
 * before making the next, so leftover points from the earlier event are cleared.
 */
using UnityEngine;

public class PointGroupScript : MonoBehaviour
{
    public GameObject point;
    private GameObject[] pointList = new GameObject[8];

    void Start()
    {
        // The points are instantiated without a parent, so the group's own position has no effect
        // on where they appear.
        transform.position = new Vector3(0f, 0f, 0f);
        pointList[0] = Instantiate(point, new Vector3(.5f, 7.25f, -.004f), transform.rotation);
        pointList[1] = Instantiate(point, new Vector3(-3.0f, 4.75f, -.004f), transform.rotation);
        pointList[2] = Instantiate(point, new Vector3(3f, 2.25f, -.004f), transform.rotation);
        pointList[3] = Instantiate(point, new Vector3(-11.5f, -2.25f, -.004f), transform.rotation);
        pointList[4] = Instantiate(point, new Vector3(11.5f, -2.25f, -.004f), transform.rotation);
        pointList[5] = Instantiate(point, new Vector3(-6f, 1.5f, -.004f), transform.rotation);
        pointList[6] = Instantiate(point, new Vector3(6f, -1.75f, -.004f), transform.rotation);
        pointList[7] = Instantiate(point, new Vector3(.0f, -.25f, -.004f), transform.rotation);
    }

    void Update()
    {
        
    }

    public void GetRidOfMe()
    {
        for(int i = 0; i < pointList.Length; i++){
            // Points that were collected have already been destroyed, and Unity makes a destroyed
            // object compare equal to null, so those entries are skipped.
            if(pointList[i] != null){
                pointList[i].GetComponent<PointScript>().GetRidOfMe();
            }
        }
        Destroy(gameObject);
    }
}
