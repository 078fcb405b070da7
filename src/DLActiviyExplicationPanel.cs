/*
 * Shows the explanation for an activity entry chosen by index, plus progress lines for indexes 2
 * and 3. OnCreate caches the three texts and binds the confirm button, which hides the panel.
 * setparam writes to those cached fields, so it must run after OnCreate.
 */
using UnityEngine;
using System;

public class DLActiviyExplicationPanel : UIBoxBase
{
    UIButton SureBtn;
     UIText ContextTxt;
     UIText ContextTxtEx1;
     UIText ContextTxtEx2;

    protected override void OnCreate()
    {
        base.OnCreate();
        SureBtn = GetElement<UIButton>("SureBtn");
        SureBtn.OnBindEventClick(BtnClick);
        ContextTxt = GetElement<UIText>("ContextTxt");
        ContextTxtEx1 = GetElement<UIText>("ContextTxtEx1");
        ContextTxtEx2 = GetElement<UIText>("ContextTxtEx2");
    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    private void BtnClick(GameObject go)
    {
        if(go.name.Equals("SureBtn"))
        {
            Hide();
        }
    }

    public void setparam(int index)
    {
        // All three texts are cleared first, so lines left from an earlier call do not remain when
        // the panel is reused for another index. For example, the second line set for index 3
        // would otherwise still show after a later call with index 2.
        ContextTxt.SetText(string.Empty);
        ContextTxtEx1.SetText(string.Empty);
        ContextTxtEx2.SetText(string.Empty);
        ContextTxt.SetText(ConfigDataT<DLActivityData>.dataMap[index].explanation);
        if(index==2)
        {
            // The collected amount is read from the player's prop table under key 20013 and shown
            // against the global maximum as amount/max followed by a unit. Other indexes show only
            // the explanation.
            ContextTxtEx1.SetText("已搜集话费："+DataCenter.Instance.PlayerData.DLPropDataInfo[20013]+"/"+SingletonNoMono<DLGameGlobalData>.Instance.maxRMBtoexchange+"元");
        }
        else if(index==3)
        {
            string temp1 = "已搜集话费：" + DataCenter.Instance.PlayerData.DLPropDataInfo[20013] + "/" + SingletonNoMono<DLGameGlobalData>.Instance.maxRMBtoexchange + "元";
            string temp2 = "已搜集图腾：" + DataCenter.Instance.PlayerData.DLPropDataInfo[20009] + "/" + SingletonNoMono<DLGameGlobalData>.Instance.maxRMBtoexchange + "个";
            ContextTxtEx1.SetText(temp1);
            ContextTxtEx2.SetText(temp2);
        }
    }
}
