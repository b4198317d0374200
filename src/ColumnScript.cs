/*
 * Fades a column from dark blue toward red, then tags it as dangerous and stretches it upward
 * until it is tall enough to destroy itself. On the way out it increments
 * ColumnGroupScript.currIndex so the group can spawn its next column.
 */
using UnityEngine;

public class ColumnScript : MonoBehaviour
{

    private float redShift = 7f;
    private float blueShift = 21f;
    public float shiftRate = 1f;
    public float yScale = 2f;
    // Use this for initialization
    void Start()
    {
        redShift = 7f;
        blueShift = 21f;
        tag = ("Untagged");
        GetComponent<Renderer>().material.color = new Color32(7, 0, 21, 255);
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<Renderer>().material.color = new Color(redShift / 255, 0f, blueShift / 255, 255);

        // At shiftRate 1, blue falls 7 per second from 21 and reaches 0 after 3 seconds, while red
        // climbs 62 per second from 7 and reaches 255 after about 4, so the danger phase starts at
        // about 4 seconds.
        redShift += Time.deltaTime * 62 * shiftRate;
        blueShift -= Time.deltaTime * 7 * shiftRate;

        if(redShift >= 255 && blueShift <= 0){
            // PlayerScript treats contact with a Danger-tagged object as game over.
            tag = ("Danger");
            transform.localScale += new Vector3(0f, yScale * Time.deltaTime, 0f);
            if(transform.localScale.y >= 60){
                ColumnGroupScript.currIndex++;
                Destroy(gameObject);
            }
        }


    }
}
