/*
 * Builds SampleScene in code and plays it from standard input. SampleScene makes prefabs outside
 * the scene first. It then makes the camera, the sprite and text objects and the player, and wires
 * prefabs and UI into the scripts' public fields. Objects join the scene in the order they are
 * made, and that is the order each frame calls them. Main reads lines, holds their keys, steps
 * that many frames and prints Screen, which finds objects by name, so the name arrays and the
 * builder must agree.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds SampleScene in code as the editor laid it out, then plays it from lines of
/// "FRAMES [KEY...]" on standard input, printing what the screen shows after each line.
/// </summary>
public static class Program
{
    /// <summary>
    /// SampleScene wires these to GeneralScript's fields by position, so reordering this array
    /// rewires the texts.
    /// </summary>
    static readonly string[] Texts = { "Score", "Win", "HighScore", "HighLeague", "Esc", "EventsCleared" };
    static readonly string[] Sprites = { "Bronze", "Silver", "Gold", "None", "GameOver" };
    // The keys typed, and the names the scripts ask Input for.
    static readonly string[] Words = { "left", "right", "jump", "duck", "esc" };
    /// <summary>
    /// Parallel to Words by index: "jump" is at 2, so Keys[2] gives "Jump".
    /// </summary>
    static readonly string[] Keys = { "left", "right", "Jump", "Duck", "Escape" };

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Load calls the registered builder, so it must be present first; a later reload by this
        // name uses it too.
        Engine.scenes["SampleScene"] = SampleScene;
        Engine.Load("SampleScene");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A line is rejected if it is blank, if its count is not a whole number of at least 1,
            // or if any further word is not a known key: "30 jump right" passes, "0" and "5 up" do
            // not.
            if (words.Length == 0 || !int.TryParse(words[0], out int frames) || frames < 1 || words.Skip(1).Any(word => !Words.Contains(word)))
            {
                Console.WriteLine("can't read \"" + line + "\": give FRAMES [left|right|jump|duck|esc...]");
                continue;
            }
            // Replaces the held keys. A button counts as pressed only on a frame after one where
            // it was not held, so a key kept across consecutive lines is not pressed again.
            Input.Hold(words.Skip(1).Select(word => Keys[Array.IndexOf(Words, word)]));
            for (int i = 0; i < frames; i++) Engine.Step();
            Console.WriteLine(Screen());
        }
    }

    /// <summary>One line of what the screen shows.</summary>
    public static string Screen()
    {
        Vector3 player = GameObject.Find("Player").transform.position;
        string shown = $"t={Time.time:0.00} player=({player.x:0.00}, {player.y:0.00})";
        foreach (string name in Texts)
        {
            string text = GameObject.Find(name).GetComponent<Text>().text;
            // Empty or blank texts are left out, such as a score text of one space.
            if (text.Trim() != "") shown += $" {name}: \"{text}\"";
        }
        string[] sprites = Sprites.Where(name => GameObject.Find(name).GetComponent<SpriteRenderer>().enabled).ToArray();
        return shown + " sprites: " + (sprites.Length == 0 ? "none" : string.Join(", ", sprites));
    }

    /// <summary>SampleScene's objects in the editor's order, and the prefabs they name.</summary>
    public static void SampleScene()
    {
        // A pillar's top stands 8 above its centre; 5.5 wide, neighbours meet and the outer ones
        // reach the screen's edges.
        Transform paleBlue = Pillar("PaleBlue"), midBlue = Pillar("MidBlue"), darkBlue = Pillar("DarkBlue");

        GameObject point = Prefab("Point", "Point", 0.6f, 0.6f);
        point.AddComponent<PointScript>();
        GameObject pointGroup = Prefab("PointGroup", "Untagged", 1, 1);
        // Instantiate copies public fields, so every PointGroup clone keeps this reference to the
        // Point prefab.
        pointGroup.AddComponent<PointGroupScript>().point = point;

        GameObject column = Prefab("Column", "Untagged", 3, 2);
        column.AddComponent<ColumnScript>().yScale = 20;
        column.AddComponent<SpriteRenderer>();
        GameObject columnGroup = Prefab("ColumnGroup", "Untagged", 1, 1);
        columnGroup.AddComponent<ColumnGroupScript>().Column = column;

        GameObject wall = Prefab("ScaleWall", "Danger", 1, 14);
        wall.AddComponent<ScaleWallScript>();

        GameObject shuriken = Prefab("Shuriken", "Danger", 0.9f, 0.9f);
        shuriken.AddComponent<ShurikenScript>().speed = 4;
        GameObject shurikenGroup = Prefab("ShurikenGroup", "Untagged", 1, 1);
        ShurikenGroupScript flight = shurikenGroup.AddComponent<ShurikenGroupScript>();
        flight.shuriken = shuriken;
        flight.numShurikens = 6;
        // Trigger boxes are not pushed apart; the player's physics only sends OnTriggerEnter and
        // OnTriggerExit for them.
        foreach (GameObject hazard in new[] { point, column, wall, shuriken }) Trigger(hazard);

        GameObject mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
        mainCamera.transform.position = new Vector3(0, 0, -10);
        Camera lens = mainCamera.AddComponent<Camera>();
        lens.orthographicSize = 10;
        lens.aspect = 4f / 3;
        EventScript events = mainCamera.AddComponent<EventScript>();
        events.Enemy1 = columnGroup;
        events.Enemy2 = wall;
        events.Enemy3 = shurikenGroup;
        events.PointGroup = pointGroup;
        GeneralScript general = mainCamera.AddComponent<GeneralScript>();
        general.paleBlue = paleBlue;
        general.midBlue = midBlue;
        general.darkBlue = darkBlue;

        foreach (string name in Sprites) new GameObject(name).AddComponent<SpriteRenderer>();
        Text[] texts = Texts.Select(name => new GameObject(name).AddComponent<Text>()).ToArray();
        general.scoreText = texts[0];
        general.winText = texts[1];
        general.highScore = texts[2];
        general.HighLeague = texts[3];
        general.Esc = texts[4];
        general.EventsCed = texts[5];

        GameObject player = new GameObject("Player");
        // The only object built here with a Rigidbody, so the only one moved by gravity and
        // collisions.
        PlayerScript playerScript = player.AddComponent<PlayerScript>();
        playerScript.speed = 6;
        playerScript.jumpStrength = 11;
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>();
        // Its box is 1.8 square, so its centre sits 0.9 above the top it rests on: on a top at 6
        // its y is 6.9.
        player.transform.localScale = new Vector3(1.8f, 1.8f, 1);
    }

    static Transform Pillar(string name)
    {
        GameObject pillar = Prefab(name, "Platform", 5.5f, 16);
        pillar.AddComponent<PlatformScript>();
        // The solid box first: PlatformScript switches the first one off while the player rises.
        pillar.AddComponent<BoxCollider>();
        // The trigger box, the same size, still reports contact while the solid one is switched
        // off.
        Trigger(pillar);
        return pillar.transform;
    }

    static GameObject Prefab(string name, string tag, float width, float height)
    {
        // Kept out of Engine.objects: it gets no Start or Update, physics skips it and a scene
        // load leaves it alone.
        GameObject prefab = new GameObject(name, false) { tag = tag };
        prefab.transform.localScale = new Vector3(width, height, 1);
        return prefab;
    }

    static void Trigger(GameObject prefab)
    {
        prefab.AddComponent<BoxCollider>().isTrigger = true;
    }
}
