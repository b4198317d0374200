/*
 * Spawns a row of columns one at a time, each in a randomly chosen lane, and advances the event
 * sequence once they have all finished. The handoff runs through the static currIndex: each column
 * increments it when it ends, and that lets Update spawn the next one.
 */
using UnityEngine;

public class ColumnGroupScript : MonoBehaviour
{
    public int numColumns = 4;
    public GameObject Column;
    private int[] columnBarrage; 

    public static int currIndex;
    private static int nextIndex;
    // Use this for initialization
    void Start()
    {
        currIndex = 0;
        nextIndex = 0;
        columnBarrage = new int[numColumns];
        for(int i = 0; i < columnBarrage.Length ; i++){
            columnBarrage[i] = Random.Range(0, 4);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(currIndex == nextIndex && nextIndex < numColumns){
            // Lanes 0 to 3 give x = -11.24, -3.75, 3.74 and 11.23.
            float colX = columnBarrage[currIndex]*7.49f - 11.24f; //Magic numbers -.- 
            Instantiate(Column, new Vector3(colX, -8.5f, -0.05f), transform.rotation);
            nextIndex++;
        }
        // When currIndex equals numColumns, every spawned column has removed itself, so the group
        // ends and lets EventScript move on.
        if(currIndex == numColumns){
            Destroy(gameObject);
            EventScript.currIndex++;
        }
    }
}
