// Stand-in for the Unity engine (not Unity's code): cameras, audio, the plain physics, lights,
// text and art, with only the members the game's scripts call. Nothing is drawn or heard: what
// plays is printed.
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object { }
	public class AudioClip : Object { }

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Engine.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
		}
	}

	public class AudioSource : Behaviour
	{
		AudioClip current;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }

		// Another clip stops the one playing.
		public AudioClip clip
		{
			get { return current; }
			set { if (value != current) Stop(); current = value; }
		}

		public void Play() { isPlaying = true; Engine.Print("audio: " + (current ? current.name : "")); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { Engine.Print("audio: " + (clip ? clip.name : "")); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float maxAngularVelocity = 7;
		Vector3 torque;

		public void AddRelativeTorque(float x, float y, float z) { torque += new Vector3(x, y, z); }

		// After FixedUpdate: the torque of the step turns the body, held to maxAngularVelocity.
		internal void Step()
		{
			angularVelocity += torque * 0.02f;
			torque = Vector3.zero;
			if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity * (maxAngularVelocity / angularVelocity.magnitude);
		}
	}

	public struct JointLimits
	{
		public float min, max;
	}

	public class HingeJoint : Component
	{
		public bool useLimits;
		public JointLimits limits;
	}

	public class Collider : Component { }

	public class Collision
	{
		public Vector3 relativeVelocity { get; internal set; }
		public Transform transform { get; internal set; }
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightShadows shadows;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
	}
}
