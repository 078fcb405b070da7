/*
 * Renders a 3D player model into a RenderTexture that a UI raw image displays. The constructor
 * runs Init, which builds a perspective camera target sized to the image and puts an empty root
 * object under that camera. AddIdle loads model instances and places them under that root,
 * ClearIdles replaces the root with an empty one, and ReleaseSource returns the render object to
 * the manager by its id.
 */
using UnityEngine;

public class RBRenderUnit
{
    const string IDLE_PATH = "RotationBall/Player_UI";
    UIRawImage rawImg;
    public RenderTexture pTexture { set; get; }
    public RenderTexObj pRenderTexObj { get; set; }

    Transform camRoot;
    Transform IdleRoot;

    private Vector3 CamV3Pos = new Vector3(0.0f, 0.0f, 0.0f);
    private Vector3 CamV3Rot = new Vector3(5.0f, 0.0f, 0.0f);

    /// <summary>
    /// Models sit 7.5 units along the camera's local forward axis, which is inside the 0.1 to 100
    /// clip range set in Init.
    /// </summary>
    private Vector3 RoleV3Pos = new Vector3(0.0f, 0.0f, 7.5f);

    public RBRenderUnit(UIRawImage rImg)
    {
        rawImg = rImg;
        Init();
    }

    public void Init()
    {
        // The rect size is truncated to whole pixels, so a 200.7 by 120.4 image gets a 200 by 120
        // texture.
        int w = (int)rawImg.rectTransform.rect.width;
        int h = (int)rawImg.rectTransform.rect.height;

        pRenderTexObj = RenderTextureManager.Instance.CreateRenderTexObjectForUI(w, h);
        pRenderTexObj.pCameraOrthographic = false;
        pRenderTexObj.pCameraFieldOfView = 38.0f;
        pRenderTexObj.pCameraNear = 0.1f;
        pRenderTexObj.pCameraFar = 100.0f;

        rawImg.SetTexture(pRenderTexObj.pRenderTexture);

        pRenderTexObj.pCamera.transform.localPosition = CamV3Pos;
        pRenderTexObj.pCamera.transform.localEulerAngles = CamV3Rot;

        // camRoot must be set before ClearIdles runs, because ClearIdles parents the new root to
        // it.
        camRoot = pRenderTexObj.pCamera.transform;

        pTexture = pRenderTexObj.pRenderTexture;

        ClearIdles();
    }

    public void ClearIdles(float idleYoffset = -1.15f)
    {
        if (IdleRoot != null)
        {
            // Destroying the old root also destroys every model parented under it.
            GameObject.Destroy(IdleRoot.gameObject);
        }

        IdleRoot = new GameObject("Idles").transform;
        IdleRoot.parent = camRoot;
        IdleRoot.localPosition = Vector3.zero;
        IdleRoot.localRotation = Quaternion.identity;
    }

    public void AddIdle()
    {
        ResGameObject resAvatarEntity = ObjectLoader.LoadGameObject(IDLE_PATH);
        GameObject avatar = null;
        if (resAvatarEntity != null)
        {
            avatar = GameObject.Instantiate(resAvatarEntity.pPrefab);
            if (null != avatar)
                avatar.name = "Role";

            // The loaded resource is released once Instantiate has made its own copy of the
            // prefab.
            resAvatarEntity.Destroy();
        }

        avatar.transform.parent = IdleRoot;
        avatar.transform.localPosition = RoleV3Pos;
        avatar.transform.localEulerAngles = Vector3.zero;
    }

    public void ReleaseSource()
    {
        RenderTextureManager.Instance.DestroyRenderObj(pRenderTexObj.pId);
    }
}
