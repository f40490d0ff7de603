// Stand-in for the Unity engine (not Unity itself): cameras and the parts that draw or sound. Nothing is drawn or
// played here; renderers, materials, emitters and sources keep their plain state for the host to print.
using System;

namespace UnityEngine
{
	public class Camera : Component
	{
		/// <summary>The camera on the object tagged MainCamera.</summary>
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent(typeof(Camera)) as Camera;

		/// <summary>A perspective ray from the camera's position: vertical field of view 60, origin bottom left.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(Math.PI / 6);
			Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height, (position.y / Screen.height * 2 - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Vector2 mainTextureOffset, mainTextureScale = new Vector2(1, 1);
		public void SetTextureOffset(string propertyName, Vector2 offset) { if (propertyName == "_MainTex") mainTextureOffset = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { if (propertyName == "_MainTex") mainTextureScale = scale; }
		internal Material Copy() => (Material)MemberwiseClone();
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>This renderer's own material.</summary>
		public Material material { get; private set; } = new Material();
		internal override Component CloneTo(GameObject go)
		{
			Renderer r = (Renderer)base.CloneTo(go);
			r.material = material.Copy();
			return r;
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		/// <summary>One burst; no particles are drawn here.</summary>
		public void Emit() { }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		/// <summary>A one-shot sound; there is no sound here.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public class TextMesh : Component
	{
		public string text;
	}
}
