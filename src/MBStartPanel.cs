/*
 * Title panel whose button hides it and opens MBGamePanel. The handler does not check which object
 * was clicked.
 */
using UnityEngine;

public class MBStartPanel : UIBoxBase
{
    UIButton m_btn;

    protected override void OnCreate()
    {
        base.OnCreate();

        m_btn = GetElement<UIButton>("Btn");
        m_btn.OnBindEventClick(Click);
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        base.Show();
    }

    private void Click(GameObject _obj)
    {
        Hide();
        UIManager.Instance.CreateAndGetUIPage<MBGamePanel>(null).Show();
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
