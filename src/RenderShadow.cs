// The shadow pass a camera's OnPostRender hands on to: copies the camera's image into the shadow texture.
using UnityEngine;

public class RenderShadow
{
	public RenderTexture pShadowTexture;

	public void OnPostRender()
	{
		Graphics.Blit(null, pShadowTexture, null);
	}
}
