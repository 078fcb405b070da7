// Stands in for Unity's rendering, animation and audio components, which keep the values set on them and render nothing.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5;
		public RenderTexture targetTexture { get; set; }
	}

	public sealed class Animator : Behaviour
	{
		internal string mState;
		public void CrossFadeInFixedTime(string stateName, float transitionDuration) { mState = stateName; }
		public void Stop() { mState = null; }
	}

	public sealed class Animation : Behaviour
	{
		internal string mPlaying;
		public bool Play(string animation) { mPlaying = animation; return true; }
	}

	public sealed class AudioSource : Behaviour
	{
		bool mPlaying;
		int mFrame;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		// Placeholder clips have no length: a one-shot ends after the frame it played in (input between frames
		// belongs to the next one), a loop plays until stopped.
		public bool isPlaying { get { return mPlaying && (loop || mFrame == Host.sFrame); } }
		public void Play() { mPlaying = clip != null; mFrame = Host.sInFrame ? Host.sFrame : Host.sFrame + 1; }
		public void Stop() { mPlaying = false; }
	}

	public sealed class ParticleSystem : Component
	{
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Renderer : Component
	{
		Material mShared;
		bool mOwn;
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get { return mShared; } set { mShared = value; mOwn = false; } }
		public Material material
		{
			get { if (!mOwn && mShared != null) { mShared = (Material)mShared.CloneAsset(); mOwn = true; } return mShared; }
			set { sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Graphics
	{
		public static int blitCount;
		public static Material lastBlitMaterial;
		public static void Blit(Texture source, RenderTexture dest, Material mat) { blitCount++; lastBlitMaterial = mat; }
		public static void Blit(Texture source, RenderTexture dest) { Blit(source, dest, null); }
	}
}
