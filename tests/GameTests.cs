/*
 * Plays SampleScene through the engine loop and checks movement, hazards, scoring, game over and
 * winning. Before each test the constructor points PlayerPrefs at a temporary file and deletes it,
 * rebuilds the scene and releases the keys. Play holds keys for a fixed number of frames, Until
 * steps until a condition holds, and Only fixes which hazard prefab comes. The assertions read
 * positions, texts, shown sprites and the scripts' fields and statics.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep their state in statics, as Unity's do: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays SampleScene as Program.cs builds it, frame by frame through the stand-in's loop, and reads
/// the outcome from the scripts' own state.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Instantiate appends "(Clone)" to the prefab name, so these names count live hazards and
    /// leave points out.
    /// </summary>
    static readonly string[] HazardNames = { "ColumnGroup(Clone)", "ScaleWall(Clone)", "ShurikenGroup(Clone)" };

    public GameTests()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "Game.Tests.prefs");
        // With no file GetInt gives 0, so each test starts with no best score.
        File.Delete(PlayerPrefs.path);
        Engine.scenes["SampleScene"] = Program.SampleScene;
        // Load marks every earlier object destroyed and clears the list, so nothing carries over
        // from the last test's scene.
        Engine.Load("SampleScene");
        Input.Hold(new string[0]);
    }

    static EventScript Events => GameObject.Find("Main Camera").GetComponent<EventScript>();
    static GeneralScript General => GameObject.Find("Main Camera").GetComponent<GeneralScript>();
    static PlayerScript Player => GameObject.Find("Player").GetComponent<PlayerScript>();
    static Vector3 At => Player.transform.position;
    static int Count(string name) => Engine.objects.Count(o => o.name == name);
    static int Hazards => Engine.objects.Count(o => HazardNames.Contains(o.name));
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static bool Shown(string sprite) => GameObject.Find(sprite).GetComponent<SpriteRenderer>().enabled;

    // Sets every hazard to one prefab of the scene, as the inspector would, before the first frame.
    static void Only(Func<EventScript, GameObject> hazard)
    {
        EventScript events = Events;
        // The same prefab goes into all three slots, so whichever slot comes next, the hazard is
        // of that kind.
        events.Enemy1 = events.Enemy2 = events.Enemy3 = hazard(events);
    }

    // Holds the keys for so many frames, as a typed line does.
    static void Play(int frames, params string[] keys)
    {
        Input.Hold(keys);
        for (int i = 0; i < frames; i++) Engine.Step();
    }

    // Plays at least a frame, until done holds, for at most a minute; watch sees every frame.
    static void Until(Func<bool> done, Action watch = null, params string[] keys)
    {
        Input.Hold(keys);
        int frame = 0;
        do
        {
            Engine.Step();
            watch?.Invoke();
        } while (!done() && ++frame < 3600);
        Assert.True(done());
    }

    static void Land() => Until(() => PlayerScript.gameStart);

    // Walks left off the top pillar onto the mid blue one below it (top 3.5).
    static void OnMidPillar()
    {
        Land();
        Play(35, "left");
        Play(40);
        // 4.4 is the mid pillar's top of 3.5 plus the player's half-height of 0.9.
        Assert.Equal(4.4f, At.y, 2);
    }

    [Fact]
    public void StartDropsThePlayerAndBeginsTheRunOnLanding()
    {
        Play(1);
        // After one frame the player is 3 above GeneralScript.top.
        Assert.Equal(GeneralScript.top + 3, At.y, 1);
        Assert.Equal("Score = 0", Text("Score"));
        Assert.All(new[] { "Win", "HighScore", "HighLeague", "Esc", "EventsCleared" }, name => Assert.Equal("", Text(name)));
        Assert.DoesNotContain(new[] { "Bronze", "Silver", "Gold", "None", "GameOver" }, Shown);
        Assert.Equal(0, Hazards);
        Land();
        // Standing on the top pillar: its top at 6 plus the half-height 0.9.
        Assert.Equal(6.9f, At.y, 2);
        Until(() => Count("Point(Clone)") > 0);
        // Points appear together: eight of them alongside a single hazard.
        Assert.Equal(8, Count("Point(Clone)"));
        Assert.Equal(1, Hazards);
    }

    [Fact]
    public void RunIsHeldAtTheScreensEdge()
    {
        Only(events => events.Enemy1);
        Land();
        Until(() => At.x >= GeneralScript.right, keys: "right");
        Play(30, "right");
        Assert.Equal(GeneralScript.right, At.x);
    }

    [Fact]
    public void JumpPassesUpThroughAPillarAndLandsOnIt()
    {
        OnMidPillar();
        bool through = false;
        // through turns true on any frame where the player is right of -2.5 and below 6.5, which
        // is under the 6.9 it stands at on the top pillar, and it stays true after that.
        Until(() => At.x > -1, () => through |= At.x > -2.5f && At.y < 6.5f, "Jump", "right");
        Play(120);
        Assert.True(through);
        Assert.Equal(6.9f, At.y, 2);
    }

    [Fact]
    public void DuckHalvesTheHeightWithTheFeetKept()
    {
        Land();
        Play(1, "Duck");
        Assert.Equal(0.9f, Player.transform.localScale.y);
        // Half of 1.8 is 0.9, and the feet stay at 6, so the centre drops to 6 + 0.45.
        Assert.Equal(6.45f, At.y, 2);
        Play(1);
        Assert.Equal(1.8f, Player.transform.localScale.y);
        Assert.Equal(6.9f, At.y, 2);
    }

    [Fact]
    public void JumpAndDuckAreRefusedOutOfPlace()
    {
        Play(20);
        Play(1, "Jump", "Duck");
        Assert.True(Player.GetComponent<Rigidbody>().velocity.y < 0);
        Assert.False(Player.ducking);
        // Releasing the keys for a frame lets the next press count as new, since GetButtonDown
        // needs a frame without the button.
        Play(1);

        OnMidPillar();
        Play(1, "Duck");
        Play(20, "Duck", "Jump");
        // 3.95 is 3.5 plus 0.45: the player is still ducking, so the jump held meanwhile did
        // nothing.
        Assert.Equal(3.95f, At.y, 2);
        Play(1);
        Play(1, "Jump", "right");

        // Rising into the top pillar's side grounds the player there, but a jump while rising is refused.
        Until(() => Player.isGrounded && PlayerScript.Up, keys: "right");
        float rising = Player.GetComponent<Rigidbody>().velocity.y;
        Play(1, "Jump");
        // Gravity alone takes 9.81/60, about 0.16, off the velocity each frame, so a lower value
        // means no jump impulse was added.
        Assert.True(Player.GetComponent<Rigidbody>().velocity.y < rising);
    }

    [Fact]
    public void HazardsComeOneAtATimeEachWithFreshPoints()
    {
        Land();
        int most = 0;
        // Watch keeps the largest number of hazards alive on any frame, with the player ducking
        // throughout.
        Until(() => EventScript.currIndex == 1, () => most = Math.Max(most, Hazards), "Duck");
        Assert.Equal(1, most);
        Assert.Equal(1, General.score);
        // One of the eight points is gone, with the score at 1.
        Assert.Equal(7, Count("Point(Clone)"));
        Play(3, "Duck");
        Assert.Equal(1, Hazards);
        // Three frames on, the next hazard has come with a full set of eight points in one group,
        // and the score has not changed.
        Assert.Equal(8, Count("Point(Clone)"));
        Assert.Equal(1, Count("PointGroup(Clone)"));
        Assert.Equal(1, General.score);
    }

    [Fact]
    public void ColumnsWarmThenTurnDangerousAndClear()
    {
        Only(events => events.Enemy1);
        Land();
        int most = 0;
        Color hot = default;
        Until(() => EventScript.currIndex == 1, () =>
        {
            most = Math.Max(most, Count("Column(Clone)"));
            GameObject danger = Engine.objects.Find(o => o.name == "Column(Clone)" && o.tag == "Danger");
            // Records the colour of any column that has turned Danger; the last one seen is kept.
            if (danger != null) hot = danger.GetComponent<Renderer>().material.color;
        });
        Assert.Equal(1, most);
        Assert.True(hot.r >= 1 && hot.b <= 0);
        Assert.Equal(0, Hazards);
        Assert.False(GeneralScript.GameOver);
    }

    [Fact]
    public void WallGrowsToTheMiddleShrinksAfterAndClears()
    {
        Only(events => events.Enemy2);
        Land();
        Until(() => Hazards == 1);
        Play(1);
        GameObject wall = GameObject.Find("ScaleWall(Clone)");
        // side is the sign of the wall's starting x, used below to show that it finishes on the
        // other side.
        float start = wall.transform.localScale.y, side = Math.Sign(wall.transform.position.x), most = 0;
        // It starts 10 beyond the screen's edge.
        Assert.Equal(GeneralScript.right + 10, Math.Abs(wall.transform.position.x), 1);
        Until(() => EventScript.currIndex == 1, () => most = Math.Max(most, wall.transform.localScale.y));
        Assert.True(most > start && wall.transform.localScale.y < most);
        Assert.Equal(-side, Math.Sign(wall.transform.position.x));
        Assert.Equal(0, Hazards);
    }

    [Fact]
    public void StarsCrossInFiveRowsAndPassOverADuckingPlayer()
    {
        Only(events => events.Enemy3);
        Land();
        Until(() => Count("Shuriken(Clone)") > 0);
        GameObject[] stars = Engine.objects.Where(o => o.name == "Shuriken(Clone)").ToArray();
        Assert.All(stars, star =>
        {
            // Five rows 2.5 apart, from -2 up to 8.
            Assert.Contains(star.transform.position.y, new[] { -2f, 0.5f, 3f, 5.5f, 8f });
            Assert.True(Math.Abs(star.transform.position.x) >= GeneralScript.right);
        });
        Until(() => EventScript.currIndex == 1, keys: "Duck");
        Assert.False(GeneralScript.GameOver);
        Assert.Equal(0, Hazards);
        // Spinning, each star still flies straight across, so all have gone by the frame after.
        Play(1);
        // Destroyed objects compare equal to null, so this holds once each star is gone.
        Assert.All(stars, star => Assert.True(star == null));
    }

    [Fact]
    public void APointCountsOnceAndGoes()
    {
        Only(events => events.Enemy3);
        Land();
        Until(() => General.score == 1);
        // Sixty more frames add nothing: the point taken is not counted again.
        Play(60);
        Assert.Equal(1, General.score);
        Assert.Equal("Score = 1", Text("Score"));
        Assert.Equal(7, Count("Point(Clone)"));
        // Spinning, the next point (-3, 4.75) bobs straight up and turns 2 above where it began,
        // while the player ducks under the stars.
        Transform point = Engine.objects.First(o => o.name == "Point(Clone)").transform;
        float highest = point.position.y;
        Until(() => point.position.y < highest, () =>
        {
            Assert.Equal(-3f, point.position.x);
            highest = Math.Max(highest, point.position.y);
        }, "Duck");
        Assert.Equal(6.75f, highest, 1);
    }

    [Fact]
    public void TouchingDangerFreezesTheGameWithItsTexts()
    {
        Only(events => events.Enemy2);
        Land();
        Until(() => GeneralScript.GameOver, keys: "right");
        Play(1);
        Vector3 wall = GameObject.Find("ScaleWall(Clone)").transform.position, player = At;
        // deltaTime is the time scale over 60, so at 0 the frames still run but carry no time.
        Play(60, "left");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(wall, GameObject.Find("ScaleWall(Clone)").transform.position);
        Assert.Equal(player, At);
        Assert.Equal(1, Hazards);
        Assert.True(Shown("GameOver"));
        Assert.Equal("Press Esc to Restart", Text("Esc"));
        Assert.Equal("Events Cleared: 0/3", Text("EventsCleared"));
    }

    [Fact]
    public void ClearingEveryHazardRanksTheRunAndKeepsTheBest()
    {
        Only(events => events.Enemy2);
        Land();
        Until(() => GeneralScript.Win);
        Play(60);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, Hazards);
        Assert.True(Shown("None"));
        // The score text becomes a single space, which Screen leaves out.
        Assert.Equal(" ", Text("Score"));
        Assert.Equal("3", Text("Win"));
        Assert.Equal("3", Text("HighScore"));
        Assert.Equal("NONE", Text("HighLeague"));
        // The best score is written to the prefs file.
        Assert.Equal(3, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void LeaguesTakeHalfOpenRangesAndTheBestOnlyRises()
    {
        int best = 0;
        // Bounds of 4, 14 and 21 open each league, so 13 is still Bronze and 20 still Silver.
        // After 21 the best stays 21 and shows GOLD, even when 5 gives Bronze.
        foreach ((int score, string league) in new[] { (3, "None"), (4, "Bronze"), (13, "Bronze"), (14, "Silver"), (-1, "None"), (20, "Silver"), (21, "Gold"), (5, "Bronze") })
        {
            // The prefs file is not deleted between rounds, so the best score carries over;
            // Play(1) lets Start run before the score is overwritten.
            Engine.Load("SampleScene");
            Play(1);
            General.score = score;
            GeneralScript.Win = true;
            Play(1);
            best = Math.Max(best, score);
            Assert.Equal(new[] { league }, new[] { "Bronze", "Silver", "Gold", "None" }.Where(Shown));
            Assert.Equal(best.ToString(), Text("HighScore"));
            Assert.Equal(best >= 21 ? "GOLD" : best >= 14 ? "SILVER" : best >= 4 ? "BRONZE" : "NONE", Text("HighLeague"));
        }
    }

    [Fact]
    public void EscStartsOverEvenWhileFrozen()
    {
        Land();
        Until(() => General.score == 1);
        GeneralScript.GameOver = true;
        Play(1);
        Play(1, "Escape");
        Play(1);
        Assert.Equal(1, Time.timeScale);
        Assert.False(GeneralScript.GameOver);
        Assert.Equal("Score = 0", Text("Score"));
        Assert.Equal("", Text("Esc"));
        Assert.False(Shown("GameOver"));
        Assert.Equal(0, Hazards + Count("Point(Clone)"));
        // Back above the top, so the restart drops the player in again as it did at the start.
        Assert.True(At.y > GeneralScript.top);
    }
}
