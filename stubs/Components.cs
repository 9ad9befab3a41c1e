// Stand-in for engine components that only keep values: NavMeshAgent, NavMeshObstacle, Animator,
// LineRenderer, ParticleSystem, SkinnedMeshRenderer, Material, RectTransform, Rendering.BlendMode.
// Nothing navigates, animates or renders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination;
		public float speed;

		/// <summary>
		/// Only stores the target and returns true; no path is planned and the object never moves.
		/// Unity's agent, by contrast, plans a path on the NavMesh and steers the object along it.
		/// </summary>
		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}
	}

	public class NavMeshObstacle : Behaviour
	{
		public Vector3 size = Vector3.one;
		public bool carving;
	}

	// Keeps the parameters it is given; a trigger reads back as a bool.
	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();

		/// <summary>
		/// The trigger stays set until it is overwritten, whereas Unity resets a trigger once a
		/// transition consumes it.
		/// </summary>
		public void SetTrigger(string name) => parameters[name] = true;
		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool) v;
		public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float) v : 0;

		internal override Component Copy()
		{
			Animator copy = (Animator) base.Copy();
			copy.parameters = new Dictionary<string, object>(parameters);
			return copy;
		}
	}

	public class LineRenderer : Component
	{
		Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) => positions[index] = position;
		public Vector3 GetPosition(int index) => positions[index];

		internal override Component Copy()
		{
			LineRenderer copy = (LineRenderer) base.Copy();
			copy.positions = (Vector3[]) positions.Clone();
			return copy;
		}
	}

	public class ParticleSystem : Component
	{
		bool emitting = true;

		public EmissionModule emission => new EmissionModule { system = this };

		// Written through to its system.
		public struct EmissionModule
		{
			internal ParticleSystem system;

			public bool enabled { get => system.emitting; set => system.emitting = value; }
		}
	}

	public class SkinnedMeshRenderer : Component
	{
		public Material[] sharedMaterials = new Material[0];
		bool instanced;

		// On first read each material is replaced by a copy named "<name> (Instance)".
		public Material[] materials
		{
			get
			{
				if (!instanced)
					sharedMaterials = Array.ConvertAll(sharedMaterials, m => m.Instance());
				instanced = true;
				return sharedMaterials;
			}
		}
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public int renderQueue;
		Dictionary<string, int> ints = new Dictionary<string, int>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		HashSet<string> keywords = new HashSet<string>();

		public Material(string name) { this.name = name; }

		public void SetInt(string name, int value) => ints[name] = value;
		public int GetInt(string name) => ints.TryGetValue(name, out int v) ? v : 0;
		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
		public void EnableKeyword(string keyword) => keywords.Add(keyword);
		public void DisableKeyword(string keyword) => keywords.Remove(keyword);
		public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);

		internal Material Instance() => new Material(name + " (Instance)")
		{
			color = color, renderQueue = renderQueue, ints = new Dictionary<string, int>(ints),
			floats = new Dictionary<string, float>(floats), keywords = new HashSet<string>(keywords)
		};
	}

	public class RectTransform : Component
	{
		public Vector2 sizeDelta;
	}
}

namespace UnityEngine.Rendering
{
	public enum BlendMode
	{
		Zero = 0,
		One = 1,
		OneMinusSrcAlpha = 10
	}
}
