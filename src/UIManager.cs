// The UI framework's manager: the kept canvas, its pages (one per panel class), tips, gifts, UI camera.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIManager
{
    private static UIManager mInstance;

    public static UIManager Instance
    {
        get
        {
            if (mInstance == null)
                mInstance = new UIManager();
            return mInstance;
        }
    }

    private GameObject mCanvas;
    private Camera mUICamera;
    private Dictionary<Type, UIBoxBase> mPages = new Dictionary<Type, UIBoxBase>();

    // The root "Canvas", kept across scenes; made again (with the "UICamera" root) when it is gone,
    // and then the page cache is forgotten.
    public GameObject pCanvase
    {
        get
        {
            if (mCanvas == null)
            {
                mCanvas = new GameObject("Canvas");
                UnityEngine.Object.DontDestroyOnLoad(mCanvas);
                mUICamera = new GameObject("UICamera").AddComponent<Camera>();
                UnityEngine.Object.DontDestroyOnLoad(mUICamera.gameObject);
                mPages.Clear();
            }
            return mCanvas;
        }
    }

    // Loads Prefabs/UI/<T> under the canvas the first time, creates it (OnCreate) and leaves it hidden;
    // later calls return the same panel. Null when the view is missing. Never shows the panel.
    public T CreateAndGetUIPage<T>(object param1 = null, object param2 = null) where T : UIBoxBase
    {
        Transform root = pCanvase.transform;
        UIBoxBase page;
        if (mPages.TryGetValue(typeof(T), out page) && page != null)
            return (T)page;
        GameObject prefab = Resources.Load("Prefabs/UI/" + typeof(T).Name) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("UI view missing: Prefabs/UI/" + typeof(T).Name);
            return null;
        }
        GameObject go = UnityEngine.Object.Instantiate(prefab, root);
        go.name = typeof(T).Name;
        T panel = go.GetComponent<T>();
        if (panel == null)
            panel = go.AddComponent<T>();
        mPages[typeof(T)] = panel;
        panel.Create();
        go.SetActive(false);
        return panel;
    }

    public void ShowTip(object param1, object param2, EnumDataDef.TipType type, string message)
    {
        CMTipPanel tip = CreateAndGetUIPage<CMTipPanel>();
        tip.SetMessage(message);
        tip.Show();
    }

    public void GiftClick(int id, Action<bool> callback, int type)
    {
        GiftClickList(new List<int> { id }, callback, type);
    }

    // Asks SystemCaller to pay for each gift and grants a paid gift's items (CMGiftData by searchID),
    // then calls back once with whether all were paid.
    public void GiftClickList(List<int> ids, Action<bool> callback, int type)
    {
        bool paid = true;
        foreach (int id in ids)
        {
            if (!SingletonNoMono<SystemCaller>.Instance.Pay(id))
            {
                paid = false;
                continue;
            }
            RCPlayerData pd = RCPlayerData.Instance;
            foreach (DLGiftData gift in ConfigDataT<DLGiftData>.dataMap.Values)
                if (gift.searchID == id)
                    foreach (var item in gift.getItem)
                        pd.AddAll(item.Key, item.Value);
            pd.Save();
        }
        if (callback != null)
            callback(paid);
    }

    public void SwitchOrtPerCam(bool orthographic)
    {
        GameObject canvas = pCanvase; // makes the UI camera with the canvas when missing
        mUICamera.orthographic = orthographic;
    }
}
