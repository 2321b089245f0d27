// The host: does the engine's part of loading the game's two scenes, built here in code with blank
// placeholders for art, and plays them from typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Builds the game's two scenes in code and plays them from console commands, one frame at a time.
// Open registers the build list and the Build callback, and one frame lets the engine carry out
// the first scene load. The loop then runs each typed line and prints a status line after it.
// Reading stops when input ends or Application.Quit clears isPlaying. The farewell log appears
// only when input ran out while the game was still playing.
Game.Open();
Console.WriteLine(Game.Status());
// isPlaying is tested before reading, so once a command quits the game no further line is
// consumed.
for (string line; Application.isPlaying && (line = Console.ReadLine()) != null;) {
    Game.Run(line);
    if (Application.isPlaying) {
        Console.WriteLine(Game.Status());
    }
}
if (Application.isPlaying) {
    UnityEngine.Debug.Log("Game is exiting");
}

public static class Game
{
    /// <summary>
    /// Sixty frames make one simulated second, so "60" advances the game by one second.
    /// </summary>
    const float frameTime = 1 / 60f;
    /// <summary>
    /// Only these words may follow the frame count, and each holds its key for every frame of the
    /// command.
    /// </summary>
    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode> {
        ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow, ["up"] = KeyCode.UpArrow,
        ["down"] = KeyCode.DownArrow, ["shift"] = KeyCode.LeftShift, ["fire"] = KeyCode.Space,
    };

    // Starts in the first scene of the build list, the start menu.
    public static void Open()
    {
        SceneManager.buildList = new[] { "StartMenu", "GameLoad" };
        SceneManager.build = Build;
        SceneManager.LoadScene(0);
        // LoadScene only records the index; this zero-length frame reaches its end, where the
        // pending load calls Build("StartMenu"). The new scripts get Start on the first command's
        // frame.
        Engine.Frame(0);
    }

    // "N [left|right|up|down|shift|fire]..." runs N frames with those keys held; "click NAME" clicks
    // that button in one frame.
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "click") {
            var button = GameObject.Find(words[1])?.GetComponent<Button>();
            if (button == null) {
                Console.WriteLine("no button " + words[1]);
                return;
            }
            // Releasing every key first means keys from an earlier command are not held during the
            // click frame.
            Input.Hold();
            button.Click();
            Engine.Frame(frameTime);
            return;
        }
        int frames = 0;
        // "3 left fire" parses 3 and finds no unknown word. "left 3" fails to parse, so "left" is
        // reported. A blank line has no words, so frames stays 0 and nothing runs.
        var unknown = words.Length == 0 || int.TryParse(words[0], out frames) ? words.Skip(1).FirstOrDefault(w => !keys.ContainsKey(w)) : words[0];
        if (unknown != null) {
            Console.WriteLine("unknown word " + unknown);
            return;
        }
        // Hold also clears the previous frame's keys, so "fire" counts as newly pressed on the
        // first frame of each command only.
        Input.Hold(words.Skip(1).Select(w => keys[w]).ToArray());
        for (int i = 0; i < frames; i++) {
            Engine.Frame(frameTime);
        }
    }

    // One line read off the running scene.
    public static string Status()
    {
        var status = SceneManager.GetActiveScene().name;
        // Only the game scene has a GameManager; in the menu this is null and its fields are
        // skipped.
        var game = Object.FindObjectOfType<GameManager>();
        if (game != null) {
            status += $" | time {game.timeRemaining.text} | distance {game.distanceTravelled.text} | points {game.pointsScored.text}"
                + $" | game over {Shows(game.gameOverText.enabled)}, Play Again {Shows(game.PlayAgain.image.enabled)}, Quit {Shows(game.QuitGame.image.enabled)}";
        }
        var ship = Object.FindObjectOfType<ShipControls>();
        if (ship != null) {
            status += " | ship " + ship.transform.position;
        }
        // Prefabs are never registered with the engine, so only copies in the running scene are
        // counted.
        return status + $" | meteors {Count("Meteor")}, power-ups {Count("PowerUp")}, lasers {Count("Laser")}";
    }

    static string Shows(bool shown) { return shown ? "shown" : "hidden"; }

    static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

    static void Build(string scene)
    {
        if (scene == "StartMenu") {
            Button("Start", new GameObject("Menu").AddComponent<startGame>().RestartGame);
            return;
        }
        // Any scene name other than StartMenu builds the game scene.
        var game = new GameObject("GameManager").AddComponent<GameManager>();
        game.timeRemaining = Text("TimeRemaining", "20");
        game.distanceTravelled = Text("DistanceTravelled", "0.00 meters");
        game.pointsScored = Text("PointsScored", "0");
        game.gameOverText = Text("GameOverText", "GAME OVER");
        game.PlayAgainText = Text("PlayAgainText", "Play Again");
        game.QuitText = Text("QuitText", "Quit");
        game.PlayAgain = Button("PlayAgain", game.RestartGame);
        game.QuitGame = Button("Quit", game.ExitGame);

        // Lasers appear 0.5 ahead of the ship and don't touch it; meteors are deep enough that a laser,
        // moving some 3 units a frame, can't pass one between two frames.
        var origin = new Vector3();
        var ship = Thing("Ship", "Player", origin, new Vector3(1, 1, 0.5f), false, typeof(ShipControls), typeof(AudioSource), typeof(Collider));
        var controls = ship.GetComponent<ShipControls>();
        controls.fire = ship.GetComponent<AudioSource>();
        // The laser, meteor and power-up templates are prefabs, so they stay out of the scene
        // until copied in.
        controls.laserPrefab = Thing("Laser", "Laser", origin, new Vector3(0.2f, 0.2f, 0.2f), true, typeof(Laser), typeof(Rigidbody), typeof(Collider));

        var ahead = new Vector3(0, 0, 100);
        var rock = new Vector3(3, 3, 4);
        // The spawners have no collider, so they never take part in touches.
        var spawner = Thing("SpawnMeteors", "Untagged", ahead, rock, false, typeof(SpawnMeteors)).GetComponent<SpawnMeteors>();
        spawner.meteorPrefab = Thing("Meteor", "Meteor", origin, rock, true, typeof(MeteorMover), typeof(Rigidbody), typeof(Collider));
        spawner.PowerUp = Thing("PowerUp", "PowerUp", origin, rock, true, typeof(PowerUpMover), typeof(Rigidbody), typeof(Collider));

        // The side fields' meteors, grown by 200, would cover the ship, so they have no collider.
        var kinds = Enumerable.Range(1, 5).Select(kind => Thing("Meteor" + kind, "Meteor", origin, new Vector3(1, 1, 1), true, typeof(MeteorMover), typeof(Rigidbody))).ToArray();
        var right = Thing("SpawnMeteors1", "Untagged", ahead, rock, false, typeof(SpawnMeteors1)).GetComponent<SpawnMeteors1>();
        (right.meteorPrefab, right.meteorPrefabTwo, right.meteorPrefabThree, right.meteorPrefabFour, right.meteorPrefabFive) = (kinds[0], kinds[1], kinds[2], kinds[3], kinds[4]);
        var left = Thing("SpawnMeteors2", "Untagged", ahead, rock, false, typeof(SpawnMeteors2)).GetComponent<SpawnMeteors2>();
        (left.meteorPrefab, left.meteorPrefabTwo, left.meteorPrefabThree, left.meteorPrefabFour, left.meteorPrefabFive) = (kinds[0], kinds[1], kinds[2], kinds[3], kinds[4]);

        // Boxes overlap when the gap between centres is under half their summed sizes. For a
        // meteor 4 deep, that happens while its z is between -27 and -13.
        Thing("Boundary", "Untagged", new Vector3(0, 0, -20), new Vector3(100, 100, 10), false, typeof(DestroyOnTrigger), typeof(Collider));
    }

    // A blank placeholder: a box of that size, with those parts. A prefab stays out of the scene.
    static GameObject Thing(string name, string tag, Vector3 position, Vector3 size, bool prefab, params Type[] parts)
    {
        // The constructor registers a non-prefab object with the engine before the initializer
        // sets its tag.
        var thing = new GameObject(name, prefab) { tag = tag };
        thing.transform.position = position;
        thing.transform.localScale = size;
        foreach (var part in parts) {
            // GetComponent returns the first part of a type, so the order of parts decides which
            // one is found.
            thing.AddComponent(part);
        }
        return thing;
    }

    static Text Text(string name, string text)
    {
        var label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Button(string name, Action click)
    {
        var button = new GameObject(name).AddComponent<Button>();
        // Status reads this image's enabled flag to report whether the button is shown.
        button.image = button.gameObject.AddComponent<Image>();
        button.onClick = click;
        return button;
    }
}
