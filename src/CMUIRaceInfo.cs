/*
 * Race HUD element. In FixedUpdate it adds up each AI racer's travelled distance from controller
 * speed. Each frame it places the AI and player markers on a vertical bar at distance divided by
 * road length, and shows the player's ranking. OnShow clones a bottom head and a bar marker per AI
 * and sets their sprites; OnHide destroys the clones and clears the maps. Collected lights fill a
 * gauge until the speed button appears. SetGamePanel must run before showing, because ResetLight
 * uses the game panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CMUIRaceInfo : UIElement 
{
    /// <summary>
    /// Lights needed to fill the gauge. The fill is lights / 30, so 12 lights give 0.4.
    /// </summary>
    private const int mTotalLight = 30;

    private GameObject mObjOriginHead;

    private const string HEADPATH = "Image/CM/CMGamePanel/{0}";

    private CMGamePanel mGamePanel;
    private SEHPlayer mPlayer;

    private RectTransform mRectTransRace;

    private GameObject mObjLights;
    private UIButton mBtnSpeed;
    private UIImage mImgFill;
    private int mLights = 0;

    private float mRaceLength;
    private float mTotalHeight;

    //排行榜
    private UIImage mImgRacePlayer;
    private UIImage mImgRaceFill;
    private UIText mTxtTitleNun;

    /// <summary>
    /// OnShow makes this the same list object as the character manager's AI list, so the Clear in
    /// OnHide empties that list too.
    /// </summary>
    private List<SEHAIPlayer> mListPlayer = new List<SEHAIPlayer>();

    private RCPlayerData pd;
    private float[] mRoadPosId = SingletonNoMono<MainSceneDef>.Instance.pRoadPosID;
    /// <summary>
    /// All three maps are keyed by AI racer. They hold the bottom head image, the bar marker image
    /// and the accumulated distance.
    /// </summary>
    private Dictionary<SEHAIPlayer, Image> mDicBottomAI = new Dictionary<SEHAIPlayer, Image>();
    private Dictionary<SEHAIPlayer, Image> mDicRaceAI = new Dictionary<SEHAIPlayer, Image>();
    private Dictionary<SEHAIPlayer, float> mDicRaceDis = new Dictionary<SEHAIPlayer, float>();

    protected override void OnCreate()
    {       
        mRectTransRace = transform.FindChild("Heads").GetComponent<RectTransform>();
        mObjOriginHead = transform.FindChild("Heads/1").gameObject;
        mObjOriginHead.SetActive(false);

        mObjLights = transform.FindChild("Lights").gameObject;
        mImgFill = GetElement<UIImage>("Lights/ImgFill");

        mBtnSpeed = GetElement<UIButton>("BtnSpeed");
        mBtnSpeed.OnBindEventClick(ButtonClick);

        mImgRacePlayer = GetElement<UIImage>("Race/ImgRace");
        mTotalHeight = GetElement<UIImage>("Race").rectTransform.sizeDelta.y;
        mImgRaceFill = GetElement<UIImage>("Race/ImgFill");
        mTxtTitleNun = GetElement<UIText>("Race/Title/Num");
    }

    public void SetGamePanel(CMGamePanel panel)
    {
        mGamePanel = panel;
    }

    void FixedUpdate()
    {
        // Distance only accumulates after OnShow has filled the map. Each step adds speed times
        // the fixed step, for example 20 units/s × 0.02 s = 0.4.
        if (mDicRaceDis.Count > 0)
        {
            for (int i = 0, max = mListPlayer.Count; i < max; i++)
            {
                mDicRaceDis[mListPlayer[i]] += mListPlayer[i].pController.velocity.magnitude*TimeManager.fixedDeltaTime;
            }
        }
    }

    void Update()
    {
        if(mPlayer == null)
        {
            return;
        }

        if (mDicRaceAI.Count > 0 && mRaceLength > 0)
        {
            for (int i = 0, max = mListPlayer.Count; i < max; i++)
            {
                // An AI marker stops being updated once its distance reaches the race length. It
                // stays at its last position below the top.
                if (mDicRaceDis[mListPlayer[i]] >= mRaceLength)
                {
                    continue;
                }

                float ratio = mDicRaceDis[mListPlayer[i]] / mRaceLength;
                RectTransform aiTrans = mDicRaceAI[mListPlayer[i]].rectTransform;
                Vector2 anchorPos = aiTrans.anchoredPosition;
                // Example: a distance of 500 on a 2000 road with a bar height of 400 gives a ratio
                // of 0.25, so y = 100.
                anchorPos.y = ratio * mTotalHeight;
                aiTrans.anchoredPosition = anchorPos;
            }
        }

        // The player marker and the fill use the game panel's distance. Both freeze at their last
        // value below the road length.
        if (mRaceLength > 0 &&
            mGamePanel.pDistance < mRaceLength)
        {
            float ratio = mGamePanel.pDistance / mRaceLength;
            mImgRaceFill.image.fillAmount = ratio;
            RectTransform playerTrans = mImgRacePlayer.rectTransform;
            Vector2 anchorPos = playerTrans.anchoredPosition;
            anchorPos.y = ratio * mTotalHeight;
            playerTrans.anchoredPosition = anchorPos;
        }

        // The ranking text updates every frame, even when the road length is 0.
        mTxtTitleNun.SetText(mPlayer.pCurRanking);
    }

    protected override void OnShow()
    {
        base.OnShow();
        mPlayer = SEHCharacterManager.Instance.pPlayer;

        pd = RCPlayerData.Instance;

        ResetInfoData();

        mDicBottomAI.Clear();
        mListPlayer = SEHCharacterManager.Instance.pLstAIPlayer;
        for (int i = 0, max = mListPlayer.Count; i < max; i++)
        {
            // Each clone of the hidden template head goes under the same parent and is activated.
            GameObject aiHead = Instantiate(mObjOriginHead, mObjOriginHead.transform.parent);
            aiHead.name = mListPlayer[i].m_strPlayerName + "_Head";
            aiHead.AddComponent<CMRaceHeadItem>().Create(mPlayer, mListPlayer[i]);
            Image aiHeadImg = aiHead.GetComponent<Image>();
            aiHead.SetActive(true);
            mDicBottomAI.Add(mListPlayer[i], aiHeadImg);

            // The bar marker is a copy of the player's marker and shares its parent. Its sprite is
            // overridden below.
            aiHead = Instantiate(mImgRacePlayer.gameObject, mImgRacePlayer.transform.parent);
            aiHeadImg = aiHead.GetComponent<Image>();
            mDicRaceAI.Add(mListPlayer[i], aiHeadImg);
            mDicRaceDis.Add(mListPlayer[i], 0);
        }

        mImgRacePlayer.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(HEADPATH, "wjwz")));
        // Moving the player marker last draws it above all AI markers.
        mImgRacePlayer.rectTransform.SetAsLastSibling();
        Sprite imgAI = ObjectLoader.GetSpriteBySpriteHolder(string.Format(HEADPATH, "qtwz"));
        for (int i = 0, max = mListPlayer.Count; i < max; i++)
        {
            mDicRaceAI[mListPlayer[i]].overrideSprite = imgAI;
            // The AI name is parsed as an integer key into the role data. A non-numeric name
            // throws FormatException, and an unknown key throws KeyNotFoundException.
            Sprite imgAIBot = ObjectLoader.GetSpriteBySpriteHolder(string.Format(HEADPATH, ConfigDataT<CMRoleInfoData>.dataMap[int.Parse(mListPlayer[i].m_strPlayerName)].pRaceImg));
            mDicBottomAI[mListPlayer[i]].overrideSprite = imgAIBot;
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        mListPlayer.Clear();
        // Only the clones are destroyed, so the templates stay in place for the next show.
        foreach (KeyValuePair<SEHAIPlayer, Image> pair in mDicBottomAI)
        {
            Destroy(pair.Value.gameObject);
        }
        mDicBottomAI.Clear();
        foreach (KeyValuePair<SEHAIPlayer, Image> pair in mDicRaceAI)
        {
            Destroy(pair.Value.gameObject);
        }
        mDicRaceAI.Clear();
        mDicRaceDis.Clear();
    }
    private void ResetInfoData()
    {
        ResetLight();

        // A road length of 0 or less turns off the bar updates in Update.
        mRaceLength = RCPlayerData.Instance.GetRoadLength();
        mImgRaceFill.image.fillAmount = 0;
    }

    private void ButtonClick(GameObject go)
    {
        if (go == mBtnSpeed.gameObject)
        {
 
            // Stops any speed-up or speed-down audio before the energy-use sound plays.
            SEHAudioManager.Instance.StopAudio("Game_SpeedUp");
            SEHAudioManager.Instance.StopAudio("Game_SpeedDown");
            SEHAudioManager.Instance.PlayAudio("Game_EnergyUse", false, true, AudioType.Sound);

            mGamePanel.pCharacter.CallClickSpeedUp();
            // Hides the button and empties the gauge, so lights must be collected again.
            ResetLight();
            mGamePanel.BehaviourSymbolTip(SymbolType.Acce);
        }
    }

    private void ResetLight()
    {
        mBtnSpeed.Hide();
        mGamePanel.HideEffect("EUI_GameP_14");
        mImgFill.image.fillAmount = 0;
        mLights = 0;
        mObjLights.SetActive(true);
        mGamePanel.pObjSpeed.SetActive(true);
    }

    public void PlusLighs(int num = 1)
    {
        SEHAudioManager.Instance.PlayCoinAudio("Game_Coin");
        // The day counter rises by 1 per call, whatever num is.
        mGamePanel.PlusDayInfo(EGlobalResetDayInfo.DayCollectLighting, 1);
        mLights += num;
        mImgFill.image.fillAmount = mLights / (float)mTotalLight;

        // The full sound and effect play only when the gauge fills while the button is hidden.
        // Extra lights keep counting, and Unity clamps fillAmount at 1.
        if (mLights >= mTotalLight)
        {
            if (!mBtnSpeed.pIsShow)
            {
                SEHAudioManager.Instance.PlayAudio("Game_EnergyFull", false, true, AudioType.Sound);
                mGamePanel.PlayEffect("EUI_GameP_14");   
            }
            mBtnSpeed.Show();
            mObjLights.SetActive(false);
            mGamePanel.pObjSpeed.SetActive(false);
        }
    }

    public void StopBottonHead()
    {
        foreach (KeyValuePair<SEHAIPlayer, Image> pair in mDicBottomAI)
        {
            // Every bottom head is switched to Stop status.
            pair.Value.GetComponent<CMRaceHeadItem>().SetHeadStatue(ERaceHeadStatue.Stop);
        }
    }
}
