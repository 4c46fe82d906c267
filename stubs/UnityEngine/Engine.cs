// A stand-in for the Unity engine: the host's part (scenes, loading and the frame loop) and the
// input, time, level and stored-settings calls that the scripts make.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { R, Space, LeftArrow, RightArrow, UpArrow, DownArrow }
	
	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		
		// True only during the frame in which the key was pressed.
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}
	
	public static class Time
	{
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
	}
	
	public static class Application
	{
		// The scene is loaded again at the end of the current frame.
		public static void LoadLevel(string name) { Engine.pending = name; }
	}
	
	public static class PlayerPrefs
	{
		// The ints are kept as key=value lines in this plain text file, so they outlast a run.
		public static string file = "playerprefs.txt";
		
		static Dictionary<string, int> Read()
		{
			return (File.Exists(file) ? File.ReadAllLines(file) : new string[0]).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
		}
		
		public static int GetInt(string key, int defaultvalue)
		{
			return Read().TryGetValue(key, out int value) ? value : defaultvalue;
		}
		
		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}
	
	// What Unity does as the host: a scene is code registered under its name, and each frame
	// runs the scripts of the loaded scene.
	public static class Engine
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		internal static string pending;
		static double fixedtime;
		
		// Destroys the last scene's objects, runs the scene's code, then calls Awake once the
		// code has set every field.
		public static void Load(string name)
		{
			objects.Clear();
			scenes[name]();
			Call(objects.ToArray(), "Awake");
		}
		
		// One frame of dt seconds with these keys pressed: FixedUpdate once per fixedDeltaTime of
		// accumulated time, then Update, then a level that was asked for is loaded.
		public static void Frame(float dt, params KeyCode[] keys)
		{
			Time.deltaTime = dt;
			Input.down = new HashSet<KeyCode>(keys);
			for(fixedtime += dt; fixedtime >= Time.fixedDeltaTime; fixedtime -= Time.fixedDeltaTime)
			{
				Call(objects.ToArray(), "FixedUpdate");
			}
			Call(objects.ToArray(), "Update");
			Input.down.Clear();
			if(pending != null)
			{
				string name = pending;
				pending = null;
				Load(name);
			}
		}
		
		// Calls the method, public or not, on each component of the active objects that has it.
		internal static void Call(GameObject[] obs, string method)
		{
			foreach(GameObject o in obs.Where(o => o.active))
			{
				foreach(Component c in o.components.ToArray())
				{
					c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
				}
			}
		}
	}
}
