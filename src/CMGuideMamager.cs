/*
 * Lazily creates one guide panel through the current game state, then shows it with the left or
 * right move hint for a given id. It also holds the guide type that is currently active.
 */
using UnityEngine;

public class CMGuideMamager : SingletonNoMono<CMGuideMamager>
{
    private CMGuidePanel mGuidePanel;
    private EGuideType mCurGuideType = EGuideType.None; 
    public EGuideType pCurGuideType
    {
        get
        {
            return mCurGuideType;
        }
        set
        {
            mCurGuideType = value;
        }
    }

    public CMGuidePanel GetGuidePanel()
    {
        if (mGuidePanel == null)
        {
            mGuidePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CMGuidePanel>(null);
        }

        return mGuidePanel;
    }

    public void DisplayMoveGuide(int id)
    {
		CMGuidePanel guidePanel = GetGuidePanel();
        if (guidePanel != null)
        {
            // Id 1 selects the left hint and id 2 the right hint. Any other id still shows the
            // panel, but without switching its section.
            switch(id)
            {
            case 1:
                guidePanel.Left();
                break;
                
            case 2:
                guidePanel.Right();
                break;
            }

            guidePanel.Show();
        }
    }
}
