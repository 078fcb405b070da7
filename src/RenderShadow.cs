using UnityEngine;

/// <summary>
/// The shadow pass a camera hands its post-render on to: copies the camera's image into the shadow texture.
/// </summary>
public class RenderShadow
{
	public RenderTexture pSource;
	public RenderTexture pShadowTexture;

	public void OnPostRender()
	{
		Graphics.Blit(pSource, pShadowTexture, null);
	}
}
