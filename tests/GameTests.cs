using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The jobs, played through the host's own scenes on the engine stand-in; one class, as the scene is shared.
public class GameTests
{
    // Clicks Start; the spawners not kept are switched off before their first frame.
    static GameManager Play(params string[] keep)
    {
        Game.Open();
        Game.Run("click Start");
        // The click's scene change happens at the end of that frame, so the spawners exist here
        // but have not run yet; Engine.Frame sends Start only to enabled behaviours, so switching
        // them off now keeps them from ever spawning.
        foreach (var name in new[] { "SpawnMeteors", "SpawnMeteors1", "SpawnMeteors2" }.Except(keep)) {
            GameObject.Find(name).GetComponent<Behaviour>().enabled = false;
        }
        // One frame runs Start on every kept behaviour before the manager is fetched.
        Game.Run("1");
        return Object.FindObjectOfType<GameManager>();
    }

    static Transform Place(string prefab, float x, float z)
    {
        var spawner = Object.FindObjectOfType<SpawnMeteors>();
        // Meteor and power-up prefabs come from the spawner's fields and the laser from the
        // ship's, so the GameLoad scene must already be open.
        var original = prefab == "Meteor" ? spawner.meteorPrefab : prefab == "PowerUp" ? spawner.PowerUp : Object.FindObjectOfType<ShipControls>().laserPrefab;
        // Instantiate registers the copy in the running scene with its tag and scale, so it moves,
        // collides and shows up in Tagged from the next frame.
        return Object.Instantiate(original, new Vector3(x, 0, z), Quaternion.identity).transform;
    }

    static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }

    [Fact]
    public void StartLoadsGameLoad()
    {
        Game.Open();
        Game.Run("click Start");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("GameLoad", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TimeCountsDownAndDistanceGrows()
    {
        var game = Play();
        // Each frame is a sixtieth of a second, so Play's one frame and these sixty give 61/60,
        // about 1.02 meters.
        Game.Run("60");
        Assert.Equal("18", game.timeRemaining.text);
        Assert.Equal("1.02 meters", game.distanceTravelled.text);
    }

    [Fact]
    public void GameOverStopsTimeAndShowsButtons()
    {
        var game = Play();
        Game.Run("1210");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("0", game.timeRemaining.text);
        Assert.StartsWith("20.0", game.distanceTravelled.text);
        Assert.True(game.gameOverText.enabled && game.PlayAgain.enabled && game.PlayAgain.image.enabled && game.QuitGame.image.enabled);
    }

    [Fact]
    public void ArrowsMoveTheShipFasterWithShiftAndNoFurtherThanSeven()
    {
        Play();
        var ship = Object.FindObjectOfType<ShipControls>().transform;
        Game.Run("30 right up");
        Assert.Equal("(5.00, 5.00, 0.00)", ship.position.ToString());
        // Speed is set after the move, so the first frame with shift still moves at 10.
        Game.Run("13 left shift");
        // 190/60 is one frame at 10 units per second followed by twelve at 15.
        Assert.Equal(5 - 190 / 60f, ship.position.x, 3);
        Game.Run("200 left down shift");
        Assert.Equal("(-7.00, -7.00, 0.00)", ship.position.ToString());
    }

    [Fact]
    public void FireSendsTwoLasersAheadOncePerReload()
    {
        Play();
        // Right after Start the reload is not ready, so the first press sends nothing; thirty
        // frames later a press sends a pair either side of the ship, and a press on the next frame
        // is refused.
        Game.Run("1 fire");
        Assert.Empty(Tagged("Laser"));
        Game.Run("30");
        Game.Run("1 fire");
        Assert.Equal(new[] { "(-0.25, 0.00, 0.50)", "(0.25, 0.00, 0.50)" }, Tagged("Laser").Select(l => l.transform.position.ToString()));
        Assert.True(Object.FindObjectOfType<ShipControls>().fire.isPlaying);
        Game.Run("1 fire");
        Assert.Equal(2, Tagged("Laser").Length);
        Game.Run("30");
        Game.Run("1 fire");
        Assert.Equal(4, Tagged("Laser").Length);
    }

    [Fact]
    public void LasersScoreOnMeteorsAddTimeOnPowerUpsAndPassUntaggedThings()
    {
        var game = Play();
        Game.Run("30");
        Place("Meteor", 1.6f, 20);
        Place("PowerUp", -1.6f, 20);
        // An untagged object with a collider, which lasers must pass and leave in the scene.
        var rock = new GameObject("Rock");
        rock.AddComponent<Collider>();
        rock.transform.position = new Vector3(-1.6f, 0, 10);
        float before = game.gameTime;
        Game.Run("10 fire");
        Assert.Equal("1", game.pointsScored.text);
        // Ten frames drain 10/60 s, and the meteor and power-up hits add six seconds between them.
        Assert.Equal(before - 10 / 60f + 1 + 5, game.gameTime, 3);
        Assert.Empty(Tagged("Meteor").Concat(Tagged("PowerUp")).Concat(Tagged("Laser")));
        Assert.Same(rock, GameObject.Find("Rock"));
        game.resetScore();
        Assert.Equal(0, game.playerScore);
    }

    [Fact]
    public void ShipHitsRemoveWhatTouchesAndMeteorsSlowTheWorldForOneScaledSecondFromTheLastHit()
    {
        var game = Play();
        // At z 2.2 the copy already overlaps the ship's box, so the touch fires on the next frame.
        Place("PowerUp", 0, 2.2f);
        float before = game.gameTime;
        Game.Run("1");
        Assert.Equal(before - 1 / 60f + 2, game.gameTime, 3);
        Place("Meteor", 0, 2.2f);
        before = game.gameTime;
        Game.Run("1");
        Assert.Equal(before - 1 / 60f - 2, game.gameTime, 3);
        Assert.Empty(Tagged("Meteor").Concat(Tagged("PowerUp")));
        Assert.Equal(0.5f, Time.timeScale);
        Game.Run("100");
        // 100 frames at scale 0.5 are 50/60 scaled seconds, short of one; this hit restarts the
        // count, so after another 100 the slow-down holds, and 30 more make 130 frames or 65/60
        // seconds, restoring scale 1.
        Place("Meteor", 0, 2.2f);
        Game.Run("100");
        Assert.Equal(0.5f, Time.timeScale);
        Game.Run("30");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MeteorsAndPowerUpsDriftTowardTheShipAndLasersAwayTillGameOver()
    {
        var game = Play();
        var meteor = Place("Meteor", 0, 50);
        var powerUp = Place("PowerUp", 5, 50);
        var laser = Place("Laser", 0, 10);
        Game.Run("2");
        Assert.Equal(50 - 0.2f - 0.201f, meteor.position.z, 4);
        Assert.Equal(50 - 0.2f - 0.205f, powerUp.position.z, 4);
        Assert.Equal(10 + 3 + 3.001f, laser.position.z, 4);
        game.gameOver();
        // Sum of all three positions, which must stay the same after game over.
        var frozen = meteor.position + powerUp.position + laser.position;
        Game.Run("2");
        Assert.Equal(frozen, meteor.position + powerUp.position + laser.position);
    }

    [Fact]
    public void SpawnerAheadSendsAMeteorAndAnotherOrAPowerUpAgainAndAgain()
    {
        Play("SpawnMeteors");
        var spawned = Tagged("Meteor").Concat(Tagged("PowerUp")).Select(s => s.transform.position).ToList();
        Assert.Equal(2, spawned.Count);
        Assert.NotEmpty(Tagged("Meteor"));
        // Each spawn lands at z 100 within six units of the axis in x and y.
        Assert.All(spawned, p => Assert.True(Math.Abs(p.x) <= 6 && Math.Abs(p.y) <= 6 && p.z == 100));
        Game.Run("600");
        Assert.True(Object.FindObjectOfType<SpawnMeteors>().maxSpawnDelay < 5 - 0.02f * 2);
    }

    [Fact]
    public void SideFieldsSendGrownMeteorsToEachSide()
    {
        Play("SpawnMeteors1", "SpawnMeteors2");
        var xs = Tagged("Meteor").Select(m => m.transform.position.x).OrderBy(x => x).ToList();
        Assert.Equal(2, xs.Count);
        Assert.InRange(xs[0], -20, -10);
        Assert.InRange(xs[1], 10, 20);
        Assert.All(Tagged("Meteor"), m => Assert.Equal("(201.00, 201.00, 201.00)", m.transform.localScale.ToString()));
        Game.Run("600");
        Assert.True(Object.FindObjectOfType<SpawnMeteors1>().minSpawnDelay < 0.99f);
        Assert.True(Object.FindObjectOfType<SpawnMeteors2>().minSpawnDelay < 0.99f);
    }

    [Fact]
    public void BoundaryRemovesWhatEntersIt()
    {
        Play();
        Place("Meteor", 0, -20);
        Game.Run("1");
        Assert.Empty(Tagged("Meteor"));
    }

    [Fact]
    public void PlayAgainWorksOnceShownAndStartsAfreshOutOfAHeldSlowDown()
    {
        var game = Play();
        game.AddScore(3);
        // Button.Click ignores a disabled button, so before game over this click leaves the same
        // manager running.
        Game.Run("click PlayAgain");
        Assert.Same(game, Object.FindObjectOfType<GameManager>());
        game.gameTime = 1;
        Place("Meteor", 0, 2.2f);
        // A meteor hit takes 2 s off a clock of 1, ending the game and setting the scale to 0.
        Game.Run("300");
        Assert.Equal(0, Time.timeScale);
        Game.Run("click PlayAgain");
        // The first frame after game over still runs at timeScale 0, as Start sets it back to 1.
        Game.Run("2");
        var again = Object.FindObjectOfType<GameManager>();
        Assert.NotSame(game, again);
        Assert.Equal("19", again.timeRemaining.text);
        Assert.Equal("0", again.pointsScored.text);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        // A zero clock ends the game on the next frame, showing the Quit button the click needs.
        Play().gameTime = 0;
        Game.Run("1");
        var output = new StringWriter();
        var console = Console.Out;
        // Debug.Log writes to Console.Out, so swapping the writer for this one click captures the
        // quit message.
        Console.SetOut(output);
        Game.Run("click Quit");
        Console.SetOut(console);
        Assert.Equal("Game is exiting", output.ToString().Trim());
        Assert.False(Application.isPlaying);
        // Application.isPlaying is static, so it is set back for the tests that follow.
        Application.isPlaying = true;
    }
}
