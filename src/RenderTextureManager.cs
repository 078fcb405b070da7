/*
 * Ids come from pre-incrementing mLastId, so the first is 1 and a destroyed id is never handed out
 * again.
 */
using System.Collections.Generic;

// Holds the UI render cameras (RenderTexObj) by id.
public class RenderTextureManager : SingletonNoMono<RenderTextureManager>
{
    private int mLastId;
    private Dictionary<int, RenderTexObj> mObjs = new Dictionary<int, RenderTexObj>();

    public RenderTexObj CreateRenderTexObjectForUI(int width, int height)
    {
        RenderTexObj obj = new RenderTexObj(++mLastId, width, height);
        mObjs.Add(obj.pId, obj);
        return obj;
    }

    public void DestroyRenderObj(int id)
    {
        RenderTexObj obj;
        // An unknown or already destroyed id is ignored, so releasing twice does nothing.
        if (mObjs.TryGetValue(id, out obj))
        {
            obj.Release();
            mObjs.Remove(id);
        }
    }
}
