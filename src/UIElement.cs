// The UI framework's element: a part of a panel, found by path and created once.
using UnityEngine;

public class UIElement : MonoBehaviour
{
    private bool mIsCreated;

    public bool pIsShow
    {
        get { return gameObject.activeSelf; }
    }

    // Runs OnCreate the first time only.
    public void Create()
    {
        if (mIsCreated)
            return;
        mIsCreated = true;
        OnCreate();
    }

    public T GetElement<T>(string path) where T : UIElement
    {
        Transform tf = string.IsNullOrEmpty(path) ? transform : transform.Find(path);
        if (tf == null)
        {
            Debug.LogError(name + " has no element " + path);
            return null;
        }
        T element = tf.GetComponent<T>();
        if (element == null)
            element = tf.gameObject.AddComponent<T>();
        element.Create();
        return element;
    }

    // Copies the template beside it (same parent), names and activates the copy, then creates it.
    public T AddElement<T>(GameObject template, string name) where T : UIElement
    {
        GameObject go = Instantiate(template, template.transform.parent);
        go.name = name;
        go.SetActive(true);
        T element = go.GetComponent<T>();
        if (element == null)
            element = go.AddComponent<T>();
        element.mIsCreated = false;
        element.Create();
        return element;
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
        OnShow();
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
        OnHide();
    }

    protected virtual void OnCreate() { }

    protected virtual void OnShow() { }

    protected virtual void OnHide() { }
}
