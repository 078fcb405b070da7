using UnityEngine;

/// <summary>
/// Full-screen blur pass whose strength is set each frame through _fSampleDist.
/// </summary>
public class CameraMohu : MonoBehaviour {
	public Shader blurShader;
	private Material blurMat;
	public float _fSampleDist = 1.0f;
	private float _fSampleStrength = 0.8f;

	// Use this for initialization
	void Start () {
		blurMat = new Material(blurShader);
	}
	
	void OnRenderImage(RenderTexture src, RenderTexture dest) {
		// A sample distance of zero skips the blur and copies the frame unchanged.
		if (_fSampleDist == 0)
		{
			Graphics.Blit(src, dest);
			return;
		}
		blurMat.SetFloat("_fSampleDist", _fSampleDist);
		blurMat.SetFloat("_fSampleStrength", _fSampleStrength);
		Graphics.Blit(src, dest, blurMat);
	}

	void OnDestroy () {
		Destroy(blurMat);
	}
}
