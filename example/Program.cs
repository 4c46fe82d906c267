// The start: does Unity's part for the game. It puts together "MainScene" in code, as the game's
// fields expect it, and plays it on the stand-in engine, one frame of 0.1 s for each line of
// standard input; a line names the keys pressed in that frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
	public const float framelength = 0.1f;
	
	// The scene as Unity would read it; the engine calls Awake once these fields are set.
	public static void MainScene()
	{
		GameObject player = new GameObject("player");
		// The centre cell's point, facing East with up Up as the game starts.
		player.transform.position = new Vector3(5.5f, 5.5f, 5.5f);
		player.transform.rotation = Quaternion.LookRotation(Vector3.right, Vector3.up);
		Game game = player.AddComponent<Game>();
		player.AddComponent<TweenTo>();
		game.source = player.AddComponent<AudioSource>();
		
		// The beam prefab is an asset, not an object of the scene.
		game.beamprefab = new GameObject("beam");
		game.beamprefab.AddComponent<TweenTo>();
		Engine.objects.Remove(game.beamprefab);
		
		game.boundingbox = new GameObject("boundingbox");
		game.blip = new GameObject("blip");
		GameObject text = new GameObject("text");
		text.active = false;
		game.tm = text.AddComponent<TextMesh>();
		
		// Sounds have no art: blank clips.
		game.sndtick = new AudioClip { name = "tick" };
		game.sndcollect = new AudioClip { name = "collect" };
		game.snddead = new AudioClip { name = "dead" };
		game.inittraillength = 3;
		
		new GameObject("camera").AddComponent<CameraFollow>().target = player;
	}
	
	public static GameObject Find(string name)
	{
		return Engine.objects.Find(o => o.name == name);
	}
	
	public static void Main()
	{
		Engine.scenes["MainScene"] = MainScene;
		Engine.Load("MainScene");
		string shown = ShowText(null);
		float time = 0;
		string line;
		while((line = Console.ReadLine()) != null)
		{
			List<KeyCode> keys = new List<KeyCode>();
			foreach(string name in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			{
				if(Enum.TryParse(name, out KeyCode key) && Enum.IsDefined(key))
					keys.Add(key);
				else
					Console.WriteLine("unknown key: " + name);
			}
			Engine.Frame(framelength, keys.ToArray());
			time += framelength;
			
			Game game = Find("player").GetComponent<Game>();
			IEnumerable<Vector3> beams = Engine.objects.Where(o => o.name == "beam(Clone)").Select(o => o.transform.position);
			Console.WriteLine($"{time:F1} head {game.playerpos} forward {game.playerforward} up {game.playerup} length {game.playerlength} blip {game.blippos}"
				+ $" player {game.transform.position} camera {Find("camera").transform.position} beams {string.Join(" ", beams)}");
			shown = ShowText(shown);
		}
	}
	
	// Prints the text when it appears or changes; returns the text shown now.
	static string ShowText(string shown)
	{
		TextMesh tm = Find("text").GetComponent<TextMesh>();
		string now = tm.gameObject.active ? tm.text : null;
		if(now != null && now != shown)
			Console.WriteLine(now);
		return now;
	}
}
