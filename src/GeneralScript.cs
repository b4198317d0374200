/*
 * Holds the game's shared state and end screens: screen bounds taken from the main camera, the
 * GameOver and Win flags, the score and the league thresholds. Start resets all of these, hides
 * the result sprites and places the background shapes. Update refreshes the score text, and when
 * either flag is set it pauses time and shows the matching screen. Other scripts write the flags
 * and the score and read the bounds, which hold real values only after this Start has run.
 * Pressing Escape reloads the scene at any time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GeneralScript : MonoBehaviour
{

    /// <summary>
    /// Ordered from no medal up to gold; CalculateLeague picks one of these from a score.
    /// </summary>
    private enum League { NONE, BRONZE, SILVER, GOLD }; 
    /// <summary>
    /// Screen edges in world units, set in Start and zero until then.
    /// </summary>
    public static float bottom;
    public static float top;
    public static float left;
    public static float right;
    public static float ground;
    public Transform paleBlue;
    public Transform midBlue;
    public Transform darkBlue;
    public int score;
    public Text scoreText;
    public Text winText;
    public Text highScore;
    public Text HighLeague;
    public Text Esc;
    public Text EventsCed;

    /// <summary>
    /// Score thresholds that scale with the number of events; see Start.
    /// </summary>
    private int bronze;
    private int silver;
    private int gold;

    public static bool GameOver;
    public static bool Win;

    private League winState;

    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        score = 0;
        // With numEvents = 3, the products 4.8, 14.4 and 21.6 are truncated, giving bronze 4,
        // silver 14 and gold 21.
        bronze = (int)(GameObject.Find("Main Camera").GetComponent<EventScript>().numEvents * 1.6);
        silver = (int)(GameObject.Find("Main Camera").GetComponent<EventScript>().numEvents * 4.8);
        gold = (int)(GameObject.Find("Main Camera").GetComponent<EventScript>().numEvents * 7.2);
        winText.text = "";
        highScore.text = "";
        HighLeague.text = "";
        Esc.text = "";
        EventsCed.text = "";
        GameOver = false;
        Win = false;
        winState = League.NONE;
        GameObject.Find("Bronze").GetComponent<SpriteRenderer>().enabled = false;
        GameObject.Find("Silver").GetComponent<SpriteRenderer>().enabled = false;
        GameObject.Find("Gold").GetComponent<SpriteRenderer>().enabled = false;
        GameObject.Find("None").GetComponent<SpriteRenderer>().enabled = false;
        GameObject.Find("GameOver").GetComponent<SpriteRenderer>().enabled = false;
        // For an orthographic camera, orthographicSize is half the view height, so top and bottom
        // are the vertical edges, and multiplying by the aspect gives the horizontal half-width.
        top = Camera.main.orthographicSize;
        bottom = -(top);
        right = top * Camera.main.aspect;
        left = -(right);


        ground = -5.612436f;

        // These eight x positions match the points in PointGroupScript, and each point sits 9.25
        // units higher than its shape, except 9 for the one at x = -6.
        Instantiate(paleBlue, new Vector3(0.5f, -2f, 0f), transform.rotation);
        Instantiate(midBlue, new Vector3(-3f, -4.5f, -0.001f), transform.rotation);
        Instantiate(midBlue, new Vector3(3f, -7, -0.001f), transform.rotation);
        Instantiate(paleBlue, new Vector3(-11.5f, -11.5f, -0.002f), transform.rotation);
        Instantiate(paleBlue, new Vector3(11.5f, -11.5f, -0.002f), transform.rotation);
        Instantiate(paleBlue, new Vector3(-6, -7.5f, -0.002f), transform.rotation);
        Instantiate(paleBlue, new Vector3(6, -11f, -0.002f), transform.rotation);
        Instantiate(darkBlue, new Vector3(0, -9.5f, -0.002f), transform.rotation);
    }

    // Update is called once per frame
    void Update()
    {
        scoreText.text = "Score = " + score;
        if(GameOver){
            // A timeScale of 0 freezes deltaTime-driven motion and physics while the result is
            // shown; the final else restores it every frame.
            Time.timeScale = 0;
            GameObject.Find("GameOver").GetComponent<SpriteRenderer>().enabled = true;
            Esc.text = ("Press Esc to Restart");
            // EventScript.currIndex counts the events that have finished, so this shows how many
            // were cleared before the game ended.
            EventsCed.text = ("Events Cleared: " + EventScript.currIndex + "/" + GameObject.Find("Main Camera").GetComponent<EventScript>().numEvents);
        }else if(Win){ //WIN STATE
            Time.timeScale = 0;
            winState = CalculateLeague(score);
            // PlayerPrefs.GetInt returns 0 when the Score key has never been saved, so any
            // positive first score gets stored.
            if(score > PlayerPrefs.GetInt("Score")){
                PlayerPrefs.SetInt("Score", score);
            }
            // Win stays set while paused, so this branch runs again every frame, recomputing both
            // the league for this run and the league for the stored best.
            League highestLeague = CalculateLeague(PlayerPrefs.GetInt("Score"));
            print(winState);
            if(winState == League.NONE){
                GameObject.Find("None").GetComponent<SpriteRenderer>().enabled = true;
            }else if(winState == League.BRONZE){
                GameObject.Find("Bronze").GetComponent<SpriteRenderer>().enabled = true;
            }else if(winState == League.SILVER){
                GameObject.Find("Silver").GetComponent<SpriteRenderer>().enabled = true;
            }else if(winState == League.GOLD){
                GameObject.Find("Gold").GetComponent<SpriteRenderer>().enabled = true;
            }
            scoreText.text = " ";
            winText.text = ("" + score);
            highScore.text = ("" + PlayerPrefs.GetInt("Score"));
            // The enum name, such as GOLD, is shown as the text.
            HighLeague.text = ("" + highestLeague);
            Esc.text = ("Press Esc to Restart");
        }else{ 
            Time.timeScale = 1;
        }
        // Reloading the scene runs every Start again, which resets the static flags and indices
        // those Start methods set.
        if(Input.GetKeyDown(KeyCode.Escape)){
            SceneManager.LoadScene("SampleScene");
        }
    }

    /// <summary>
    /// The thresholds form half-open bands: with bronze 4, silver 14 and gold 21, a score of 3 is
    /// NONE, 13 is BRONZE, 14 is SILVER and 21 is GOLD.
    /// </summary>
    private League CalculateLeague(int score){
        if(score >= bronze && score < silver){
            return League.BRONZE;
        }else if(score >= silver && score < gold){
            return League.SILVER;
        }else if(score >= gold){
            return League.GOLD;
        }
        return League.NONE;
    }
}
