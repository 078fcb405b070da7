/*
 * Represents a goal row: SetInfo writes a description into ValueText, and SetGoalReach shows only
 * one of OkTip and NotOkTip.
 */
using UnityEngine;
using UnityEngine.UI;

public class VictoryGoalItem : UIImage
{
    private GameObject OkTip;
    private GameObject NotOkTip;
    private Text GoalText;
    private Text ValueText;
    protected override void OnCreate()
    {
        base.OnCreate();
        // The children are found under Root in OnCreate, so SetInfo and SetGoalReach depend on
        // OnCreate having run.
        OkTip = Root.Find("OkTip").gameObject;
        NotOkTip = Root.Find("NotOkTip").gameObject;
        ValueText = Root.Find("ValueText").GetComponent(typeof(Text)) as Text;


    }
    public void SetInfo(string dsc)
    {
        ValueText.text = dsc;
    }
    public void SetGoalReach(bool isReached)
    {
        OkTip.SetActive(isReached);
        NotOkTip.SetActive(!isReached);
    }
}
