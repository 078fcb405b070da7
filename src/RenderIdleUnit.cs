using UnityEngine;

// Renders idle models (the garage car, the menu's role and car) into a UI raw image through an orthographic RenderTexObj.
public class RenderIdleUnit
{
    private Transform mCamRoot;
    private Transform mIdleRoot;

    public RenderTexObj pRenderTexObj { get; private set; }
    // The last idle added.
    public Transform pIdleTrans { get; private set; }

    public RenderIdleUnit(UIRawImage rawImg)
    {
        pRenderTexObj = RenderTextureManager.Instance.CreateRenderTexObjectForUI((int)rawImg.rectTransform.rect.width, (int)rawImg.rectTransform.rect.height);
        pRenderTexObj.pCameraOrthographic = true;
        pRenderTexObj.pCameraNear = 0.1f;
        pRenderTexObj.pCameraFar = 100f;
        rawImg.SetTexture(pRenderTexObj.pRenderTexture);
        mCamRoot = pRenderTexObj.pCamera.transform;
        ClearIdles(0f);
    }

    // Replaces the idle root and its idles with an empty one, yOffset below the camera and 5 units ahead.
    public void ClearIdles(float yOffset)
    {
        if (mIdleRoot != null)
        {
            GameObject.Destroy(mIdleRoot.gameObject);
        }
        mIdleRoot = new GameObject("Idles").transform;
        mIdleRoot.parent = mCamRoot;
        mIdleRoot.localPosition = new Vector3(0f, yOffset, 5f);
        mIdleRoot.localRotation = Quaternion.identity;
        pIdleTrans = null;
    }

    // Places the model at string.Format(path, id) under the idle root; returns its Animator.
    public Animator AddIdle(int id, Vector3 pos, string path)
    {
        GameObject idle = ObjectLoader.LoadGameObject(string.Format(path, id)).pGameObject;
        idle.name = id.ToString();
        pIdleTrans = idle.transform;
        pIdleTrans.parent = mIdleRoot;
        pIdleTrans.localPosition = pos;
        pIdleTrans.localEulerAngles = Vector3.zero;
        Animator anim = idle.GetComponent<Animator>();
        return anim != null ? anim : idle.AddComponent<Animator>();
    }

    public void ReleaseSourse()
    {
        RenderTextureManager.Instance.DestroyRenderObj(pRenderTexObj.pId);
    }
}
