/*
 * Drives the game end to end through Engine.Frame and checks what it shows, plays and stores.
 * xUnit builds a fresh instance for each test, so the constructor's reset runs before every test
 * and Dispose removes its prefs file afterwards. Start passes the title with Space, Tick runs one
 * move, and 0.01 s frames apply turns or R without a move.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Direction = Triple.Direction;

// The game's jobs, played through the example's scene on the stand-in's frame loop.
public class GameTests : IDisposable
{
	List<string> sounds = new List<string>();
	
	public GameTests()
	{
		// Each test starts as a new run would: no stored highscore, and the title not yet passed.
		PlayerPrefs.file = Path.GetTempFileName();
		// The field is static, so it would keep its value across tests and scene loads; clearing
		// it makes the next load start at the title.
		typeof(Game).GetField("awake", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		UnityEngine.Random.InitState(1);
		AudioSource.report = sounds.Add;
		Engine.scenes["MainScene"] = Program.MainScene;
		Engine.Load("MainScene");
	}
	
	public void Dispose()
	{
		File.Delete(PlayerPrefs.file);
	}
	
	/// <summary>
	/// Each property looks its object up again on every use, because a reload clears Engine.objects
	/// and builds new objects; a cached Game would belong to the old scene.
	/// </summary>
	static Game game { get { return Program.Find("player").GetComponent<Game>(); } }
	static TextMesh tm { get { return Program.Find("text").GetComponent<TextMesh>(); } }
	static List<GameObject> beams { get { return Engine.objects.Where(o => o.name == "beam(Clone)").ToList(); } }
	
	static void Start()
	{
		Engine.Frame(0.01f, KeyCode.Space);
	}
	
	// A frame a little longer than framelength runs exactly one tick.
	static void Tick(params KeyCode[] keys)
	{
		// Keys passed here are pressed in the same frame as the move, so a turn steers that very
		// move.
		Engine.Frame(game.framelength + 0.01f, keys);
	}
	
	static void Near(Vector3 expected, Vector3 actual, float tolerance)
	{
		Assert.True(Vector3.Distance(expected, actual) < tolerance, expected + " != " + actual);
	}
	
	[Fact]
	public void FirstLoadWaitsForSpace()
	{
		PlayerPrefs.SetInt("highscore", 7);
		Engine.Load("MainScene");
		Assert.True(tm.gameObject.active);
		Assert.StartsWith("3NAKE", tm.text);
		Assert.EndsWith("highscore:7", tm.text);
		
		// Before Space, arrows neither turn nor move the head, and no tick sound plays.
		Tick(KeyCode.LeftArrow, KeyCode.UpArrow);
		Assert.Equal(new Triple(5, 5, 5), game.playerpos);
		Assert.Equal(Direction.East, game.playerforward);
		Assert.Equal(Direction.Up, game.playerup);
		Assert.Empty(sounds);
		
		Start();
		Assert.False(tm.gameObject.active);
		Tick();
		Assert.Equal(new Triple(6, 5, 5), game.playerpos);
	}
	
	[Fact]
	public void TickMovesHeadOneCell()
	{
		Start();
		Tick();
		Assert.Equal(new Triple(6, 5, 5), game.playerpos);
		Assert.Equal(new[]{ "sound: tick" }, sounds);
		Tick();
		Assert.Equal(new Triple(7, 5, 5), game.playerpos);
		
		// The player's transform eases toward the point of the cell it just reached: one more 0.1
		// s frame brings it nearer without putting it there.
		Vector3 target = game.PointToCoord(game.playerpos);
		float before = Vector3.Distance(game.transform.position, target);
		Engine.Frame(0.1f);
		Assert.True(Vector3.Distance(game.transform.position, target) < before);
	}
	
	[Fact]
	public void ArrowsRollAndPitch()
	{
		Start();
		Engine.Frame(0.01f, KeyCode.LeftArrow);
		Assert.Equal((Direction.East, Direction.North), (game.playerforward, game.playerup));
		Engine.Frame(0.01f, KeyCode.RightArrow);
		Assert.Equal((Direction.East, Direction.Up), (game.playerforward, game.playerup));
		// Pitching gives forward the old up, and up becomes the old forward reversed, so East/Up
		// turns into Up/West.
		Engine.Frame(0.01f, KeyCode.UpArrow);
		Assert.Equal((Direction.Up, Direction.West), (game.playerforward, game.playerup));
		Tick();
		Assert.Equal(new Triple(5, 6, 5), game.playerpos);
		Engine.Frame(0.01f, KeyCode.DownArrow);
		Assert.Equal((Direction.East, Direction.Up), (game.playerforward, game.playerup));
	}
	
	[Fact]
	public void BlipGrowsTheSnake()
	{
		Start();
		// With the blip on the next cell, the first Tick collects it, and the length grows from
		// the scene's inittraillength of 3 to 4.
		game.blippos = new Triple(6, 5, 5);
		Tick();
		Assert.Equal(4, game.playerlength);
		Assert.Contains("sound: collect", sounds);
		Assert.NotEqual(new Triple(6, 5, 5), game.blippos);
		Near(game.PointToCoord(game.blippos), game.blip.transform.position, 1e-4f);
	}
	
	[Fact]
	public void TrailLeavesBeams()
	{
		Start();
		Tick();
		Assert.Empty(beams);
		Tick();
		Tick();
		Tick();
		Assert.Equal(new Triple(9, 5, 5), game.playerpos);
		Assert.Equal(3, game.playerlength);
		Assert.Equal(2, beams.Count);
		// The 0.3 s frame lets the beams ease into place; beams lists them in creation order, so
		// they sit behind the head at x 7.5 and 8.5.
		Engine.Frame(0.3f);
		Near(new Vector3(7.5f, 5.5f, 5.5f), beams[0].transform.position, 0.1f);
		Near(new Vector3(8.5f, 5.5f, 5.5f), beams[1].transform.position, 0.1f);
	}
	
	[Fact]
	public void LeavingTheBoxKills()
	{
		Start();
		// The blip ahead gives a score of 1; five moves take the head through x 6 to 10, and
		// reaching 10 ends the run.
		game.blippos = new Triple(6, 5, 5);
		for(int i = 0; i < 5; i++)
		{
			Tick();
		}
		Assert.Equal(new Triple(10, 5, 5), game.playerpos);
		Assert.True(tm.gameObject.active);
		Assert.Equal("YOU DIED\nscore: 1\nhighscore: 1\nPress R to restart", tm.text);
		Assert.Equal(1, PlayerPrefs.GetInt("highscore", 0));
		Assert.Contains("sound: dead", sounds);
		Tick();
		Assert.Equal(new Triple(10, 5, 5), game.playerpos);
	}
	
	[Fact]
	public void BeamKillsAlongItsSideAxis()
	{
		Start();
		Tick();
		Tick();
		// Flying East with up Up, the beam at (7,5,5) has side axis South: turning North runs
		// the head into (7,5,6), on that beam's line.
		Tick(KeyCode.LeftArrow, KeyCode.UpArrow);
		Assert.Equal(new Triple(7, 5, 6), game.playerpos);
		Assert.StartsWith("YOU DIED", tm.text);
		Tick();
		Assert.Equal(new Triple(7, 5, 6), game.playerpos);
	}
	
	[Fact]
	public void RRestarts()
	{
		Start();
		Game old = game;
		for(int i = 0; i < 5; i++)
		{
			Tick();
		}
		// By the end of this frame the scene has been loaded again, so a new Game is found; unlike
		// the first load, it shows no text and moves on the next Tick without Space.
		Engine.Frame(0.01f, KeyCode.R);
		Assert.NotSame(old, game);
		Assert.Equal(new Triple(5, 5, 5), game.playerpos);
		Assert.False(tm.gameObject.active);
		Tick();
		Assert.Equal(new Triple(6, 5, 5), game.playerpos);
	}
	
	[Fact]
	public void CameraFollowsThePlayer()
	{
		Transform camera = Program.Find("camera").transform;
		Transform target = game.transform;
		// Before any move, the camera sits two units behind the player and one unit above it:
		// (5.5,5.5,5.5) minus East times 2 plus Up gives (3.5,6.5,5.5).
		Near(new Vector3(3.5f, 6.5f, 5.5f), camera.position, 1e-4f);
		Near((target.position - camera.position).normalized, camera.forward, 1e-4f);
		
		Start();
		Tick();
		Vector3 before = camera.position;
		// After a short frame, the camera is nearer the follow point than before, and it still
		// faces the player.
		Engine.Frame(0.02f);
		Vector3 follow = target.position - target.forward * 2 + target.up;
		Assert.True(Vector3.Distance(camera.position, follow) < Vector3.Distance(before, follow));
		Near((target.position - camera.position).normalized, camera.forward, 1e-4f);
	}
}
