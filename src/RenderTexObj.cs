using UnityEngine;

// A kept camera rendering into its own texture for a UI raw image, made and destroyed by RenderTextureManager by id.
public class RenderTexObj
{
    public int pId { get; private set; }
    public Camera pCamera { get; private set; }
    public RenderTexture pRenderTexture { get; private set; }

    public RenderTexObj(int id, int width, int height)
    {
        pId = id;
        GameObject go = new GameObject("RenderTexCamera" + id);
        Object.DontDestroyOnLoad(go);
        // Each camera stands apart, far below the scene, so it sees only its own idles.
        go.transform.position = new Vector3(100f * id, -1000f, 0f);
        pCamera = go.AddComponent<Camera>();
        pRenderTexture = new RenderTexture(width, height, 24);
        pCamera.targetTexture = pRenderTexture;
    }

    public bool pCameraOrthographic { set { pCamera.orthographic = value; } }
    public float pCameraOrthographicSize { set { pCamera.orthographicSize = value; } }
    public float pCameraFieldOfView { set { pCamera.fieldOfView = value; } }
    public float pCameraNear { set { pCamera.nearClipPlane = value; } }
    public float pCameraFar { set { pCamera.farClipPlane = value; } }

    public void Release()
    {
        pCamera.targetTexture = null;
        Object.Destroy(pCamera.gameObject);
        Object.Destroy(pRenderTexture);
    }
}
