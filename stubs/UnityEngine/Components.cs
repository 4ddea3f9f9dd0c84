// A plain stand-in for the Unity engine, not the engine: physics as spheres, a straight-line
// NavMeshAgent, and animation, sound, particles and lights with placeholder lengths and no output.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A sphere of radius at its transform's position.</summary>
	public class Collider : Behaviour
	{
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider { }

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>The nearest collider the ray enters within maxDistance; those holding the origin are left out.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction / direction.magnitude;
			foreach (Collider c in Host.Colliders())
			{
				Vector3 toCentre = c.transform.position - origin;
				float along = Vector3.Dot(toCentre, d);
				float inside = c.radius * c.radius - (Vector3.Dot(toCentre, toCentre) - along * along);
				if (toCentre.magnitude < c.radius || along < 0 || inside < 0)
					continue;
				float distance = along - Mathf.Sqrt(inside);
				if (distance <= maxDistance)
				{
					maxDistance = distance;
					hitInfo.collider = c;
					hitInfo.point = origin + d * distance;
				}
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Host.Colliders().Where(c => (c.transform.position - position).magnitude <= radius + c.radius).ToArray();
		}
	}

	/// <summary>Walks straight to its destination; there is no navigation mesh.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public Vector3 destination;

		internal override void Tick()
		{
			Vector3 way = destination - transform.position;
			float step = speed * Time.deltaTime;
			transform.position = way.magnitude <= step ? destination : transform.position + way / way.magnitude * step;
		}
	}

	public enum QueueMode { CompleteOthers, PlayNow }

	/// <summary>Every clip is a placeholder that plays for half a second.</summary>
	public class Animation : Behaviour
	{
		string _clip;
		float _end;

		public string playing { get { return IsPlaying(_clip) ? _clip : null; } }

		public void Play(string animation)
		{
			_clip = animation;
			_end = Time.time + 0.5f;
		}

		public void CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
		{
			Play(animation);
		}

		public void Stop()
		{
			_clip = null;
		}

		public bool IsPlaying(string name)
		{
			return name != null && _clip == name && Time.time < _end;
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { _bools[name] = value; }
		public bool GetBool(string name) { return _bools.TryGetValue(name, out bool value) && value; }
	}

	/// <summary>A silent placeholder clip.</summary>
	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float _end = -1;

		public bool isPlaying { get { return Time.time < _end; } }

		public void Play()
		{
			_end = Time.time + (clip == null ? 0 : clip.length);
		}

		public void Stop()
		{
			_end = -1;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Light : Behaviour { }

	public class Canvas : Behaviour { }

	/// <summary>Nothing is drawn, so nothing is visible.</summary>
	public class Renderer : Component
	{
		public bool isVisible { get { return false; } }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
		float _fill = 1;

		public float fillAmount
		{
			get { return _fill; }
			set { _fill = Mathf.Clamp(value, 0, 1); }
		}
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			internal System.Action listeners;

			public void AddListener(System.Action call)
			{
				listeners += call;
			}
		}
	}
}

namespace UnityStandardAssets.ImageEffects
{
	/// <summary>The engine's standard blur; only its enabled flag is kept.</summary>
	public class BlurOptimized : UnityEngine.Behaviour { }
}
