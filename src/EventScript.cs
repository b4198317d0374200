/*
 * Runs the level as a queue of randomly chosen enemy events and spawns them one at a time. Each
 * event object increments the static currIndex when it ends. Update sees currIndex catch up with
 * nextIndex, then spawns the next event together with a fresh point group. When currIndex reaches
 * numEvents, the level is flagged as won.
 */
using UnityEngine;

public class EventScript : MonoBehaviour
{
    /// <summary>
    /// Event objects increment this when they finish, and GeneralScript reads it to show how many
    /// events were cleared.
    /// </summary>
    public static int currIndex;
    private static int nextIndex;
    public GameObject Enemy1;
    public GameObject Enemy2;
    public GameObject Enemy3;
    private GameObject[] Events;
    public int numEvents = 3;
    public GameObject PointGroup;
    private GameObject currPointGroup;

    void Start()
    {
        currIndex = 0;
        nextIndex = 0;
        Events = new GameObject[numEvents];
        for (int i = 0; i < Events.Length; i++)
        {
            // With int arguments, Random.Range excludes the upper bound, so rand is 0, 1 or 2 with
            // equal odds.
            int rand = Random.Range(0, 3);
            if(rand == 0){
                Events[i] = Enemy1;
            }else if(rand == 1){
                Events[i] = Enemy2;
            }else{
                Events[i] = Enemy3;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if(PlayerScript.gameStart){
            // Right after a spawn, nextIndex is one ahead of currIndex, so this runs once per
            // event until the finishing event brings currIndex level again.
            if(currIndex == nextIndex && nextIndex < numEvents && !GeneralScript.Win && !GeneralScript.GameOver){
                Instantiate(Events[currIndex], transform.position, transform.rotation);
                nextIndex++;
                CreatePoints();
            } 
            if(currIndex == numEvents){
                GeneralScript.Win = true;
            }
        }

    }

    public void CreatePoints(){
        // Before the new group is made, the previous group is removed along with any of its points
        // that are still present.
        if(currPointGroup != null){
            currPointGroup.GetComponent<PointGroupScript>().GetRidOfMe();
        }
        currPointGroup = Instantiate(PointGroup, transform.position, transform.rotation);
    }
}
