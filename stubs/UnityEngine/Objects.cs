// A stand-in for the Unity engine: the objects of a scene, their components and transforms,
// text and sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		
		// Clones a GameObject with its own transform and a copy of each component (field values
		// copied, bound to the clone), adds it to the scene and calls the clones' Awake.
		public static Object Instantiate(Object original)
		{
			GameObject o = (GameObject)original;
			GameObject clone = new GameObject(o.name + "(Clone)");
			clone.active = o.active;
			clone.transform.position = o.transform.position;
			clone.transform.rotation = o.transform.rotation;
			clone.transform.localScale = o.transform.localScale;
			clone.transform.parent = o.transform.parent;
			foreach(Component c in o.components)
			{
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			Engine.Call(new[]{ clone }, "Awake");
			return clone;
		}
	}
	
	public class GameObject : Object
	{
		public Transform transform = new Transform();
		public bool active = true;
		internal List<Component> components = new List<Component>();
		
		// A new object belongs to the scene that is loaded.
		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
		}
		
		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}
		
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
	}
	
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		
		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}
	
	public class MonoBehaviour : Component
	{
	}
	
	// Positions and rotations are kept in world space; the parent is only recorded.
	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		public Transform parent;
		
		public Vector3 forward { get { return rotation.Rotate(new Vector3(0, 0, 1)); } }
		public Vector3 up { get { return rotation.Rotate(Vector3.up); } }
		
		public void LookAt(Vector3 target, Vector3 worldUp)
		{
			rotation = Quaternion.LookRotation(target - position, worldUp);
		}
	}
	
	public class TextMesh : Component
	{
		public string text;
	}
	
	public class AudioClip : Object
	{
	}
	
	public class AudioSource : Component
	{
		// Stands in for the sound device: each clip is reported by name as it plays.
		public static Action<string> report = Console.WriteLine;
		
		public void PlayOneShot(AudioClip clip)
		{
			report("sound: " + clip.name);
		}
	}
}
