using UnityEngine;
using System.Collections.Generic;
using System;
using InterMsg;
public partial class UIMsgReceive : MonoBehaviour
{
    private void loadCreatChar(UnityEngine.Object prefab, object param)//加载创建角色界面
    {
        if (createCharacterPanel == null)
        {
            if (loginPanel != null)
            {
                ClosePanel(LOGINPANEL, true);
            }
            if (selectCharacterPanel != null)
            {
                ClosePanel(SELECTCHAR, true);
            }
            if (connectAgainTipsPanel != null)
            {
                ClosePanel(CONNECTAGAINTIPS, true);
            }
            if (noNetworkTipsPanel != null)
            {
                ClosePanel(NONETWORKTIPS, true);
            }
            if (selectServerPanel != null)
            {
                ClosePanel(SELECTSERV, true);
            }
            if (bgPanel != null)
            {
                bgPanel.SetActive(false);
            }
            loadController.Hide = true;
            ShowLoadingBar(1, UIMsgReceive.DEPOT);
            createCharacterPanel = (GameObject)Instantiate(prefab);
            createCharacterPanel.transform.parent = Login.transform;
            createCharacterPanel.transform.localScale = new Vector3(1, 1, 1);
            createCharacterPanel.transform.localPosition = Vector3.zero;
            SetDepth(createCharacterPanel, CREATECHAR, 1);
            _tenLoopSound.GetComponent<AudioSource>().Stop();
            PlayDengLuSound();
        }
    }
    private void loadRegister(UnityEngine.Object prefab, object param)
    {
    }
    private void loadSelectServ(UnityEngine.Object prefab, object param)
    {
        if (selectServerPanel == null)
        {
            selectServerPanel = (GameObject)Instantiate(prefab);
            selectServerPanel.transform.parent = Login.transform;
            selectServerPanel.transform.localScale = new Vector3(1, 1, 1);
            selectServerPanel.transform.localPosition = Vector3.zero;
            SetDepth(selectServerPanel, NEWPLAYERTIPS, 1);
        }
    }
    private void loadLoading(UnityEngine.Object prefab, object param)//加载登陆界面
    {
        if (loadingPanel == null)
        {
            loadingPanel = (GameObject)Instantiate(prefab);
            loadingPanel.name = "Loading";
            loadingPanel.transform.parent = Login.transform;
            loadingPanel.transform.localScale = new Vector3(1, 1, 1);
            loadingPanel.transform.localPosition = Vector3.zero;
            _tenLoopSound.GetComponent<AudioSource>().Stop();
            SetDepth(loadingPanel, KFYL, 1);
            loadController = loadingPanel.GetComponent<LoadingPanel>();
            loadController.mType = LoadingPanel.MyType.LoadingPanel;
            loadController._uiMsgRce = this;
            switch (mBackState)
            {
                case BackStateFromGame.BACK_STATE_LOGIN:
                    CleanLoginData();
                    break;
                case BackStateFromGame.BACK_STATE_SELECTCHAR:
                    CleanSelectCharData();
                    break;
                case BackStateFromGame.BACK_STATE_CONNECTAGAIN:
                    break;
            }
        }
    }
    private void loadNoNetworkTips(UnityEngine.Object prefab, object param)//加载断网Tips
    {
        if (noNetworkTipsPanel == null)
        {
            if (loginPanel != null)
            {
                ClosePanel(LOGINPANEL, true);
            }
            if (selectCharacterPanel != null)
            {
                ClosePanel(SELECTCHAR, true);
            }
            if (registerPanel != null)
            {
                ClosePanel(REGISTER, true);
            }
            if (selectServerPanel != null)
            {
                ClosePanel(SELECTSERV, true);
            }
            if (createCharacterPanel != null)
            {
                ClosePanel(CREATECHAR, true);
            }
            if (connectAgainTipsPanel != null)
            {
                ClosePanel(CONNECTAGAINTIPS, true);
            }
            if (bgPanel != null)
            {
                bgPanel.SetActive(true);
            }
            if (loadingPanel != null)
            {
                loadingPanel.SetActive(false);
            }
            noNetworkTipsPanel = (GameObject)Instantiate(prefab);
            noNetworkTipsPanel.transform.parent = Login.transform;
            noNetworkTipsPanel.transform.localScale = new Vector3(1, 1, 1);
            noNetworkTipsPanel.transform.localPosition = Vector3.zero;
            _tenLoopSound.GetComponent<AudioSource>().Stop();
            SetDepth(noNetworkTipsPanel, GAMEINST, 1);
            _LoginController.mCheckNet = false;
            mBgState = BgState.STATE_NONETWORKTIPS;
            InterSource.Msgparam msgparam = new InterSource.Msgparam();
            msgparam.msgType = 5142;
            uiToui(msgparam);
        }
    }
    private void loadConnectAgainTips(UnityEngine.Object prefab, object param)//加载连接重连Tips
    {
        if (connectAgainTipsPanel == null)
        {
            if (loginPanel != null)
            {
                ClosePanel(LOGINPANEL, true);
            }
            if (selectCharacterPanel != null)
            {
                ClosePanel(SELECTCHAR, true);
            }
            if (registerPanel != null)
            {
                ClosePanel(REGISTER, true);
            }
            if (selectServerPanel != null)
            {
                ClosePanel(SELECTSERV, true);
            }
            if (createCharacterPanel != null)
            {
                ClosePanel(CREATECHAR, true);
            }
            if (noNetworkTipsPanel != null)
            {
                ClosePanel(NONETWORKTIPS, true);
            }
            if (bgPanel != null)
            {
                bgPanel.SetActive(true);
            }
            if (loadingPanel != null)
            {
                loadingPanel.SetActive(false);
            }
            connectAgainTipsPanel = (GameObject)Instantiate(prefab);
            connectAgainTipsPanel.name = "ConnectAgain";
            connectAgainTipsPanel.transform.parent = Login.transform;
            connectAgainTipsPanel.transform.localScale = new Vector3(1, 1, 1);
            connectAgainTipsPanel.transform.localPosition = Vector3.zero;
            _tenLoopSound.GetComponent<AudioSource>().Stop();
            SetDepth(connectAgainTipsPanel, NPCMAPPANEL, 1);
            LoadingPanel loading = connectAgainTipsPanel.GetComponent<LoadingPanel>();
            loading.mType = LoadingPanel.MyType.ConnectAgainTips;
            loading._uiMsgRce = this;
            loading.StartLoadProcess(0, false);
        }
    }
    private void loadGameInst(UnityEngine.Object prefab, object param)//加载说明界面
    {
        if (UIPanelState == GAMEINST && GameInstPanel == null)
        {
            GameInstPanel = (GameObject)Instantiate(prefab);
            Global.UIOpenSound();
            GameInstPanel.transform.parent = Login.transform;
            GameInstPanel.transform.localScale = new Vector3(1, 1, 1);
            GameInstPanel.transform.localPosition = Vector3.zero;
            SetDepth(GameInstPanel, NEWPLAYERTIPS, 0);
            JiaZai.SetActive(false);
        }
    }
    private void loadNewPlayerTips(UnityEngine.Object prefab, object param)//加载新手指导界面
    {
        if (UIPanelState == NEWPLAYERTIPS && newPlayerTipsPanel == null)
        {
            newPlayerTipsPanel = (GameObject)Instantiate(prefab);
            Global.UIOpenSound();
            newPlayerTipsPanel.transform.parent = Login.transform;
            newPlayerTipsPanel.transform.localScale = new Vector3(1, 1, 1);
            newPlayerTipsPanel.transform.localPosition = Vector3.zero;
            SetDepth(newPlayerTipsPanel, NEWPLAYERTIPS, 0);
            JiaZai.SetActive(false);
        }
    }
    private void loadRCHDTips(UnityEngine.Object prefab, object param)
    {
    }
    private void loadRevival(UnityEngine.Object prefab, object param)
    {
        if (RevivalPanel == null)
        {
            RevivalPanel = (GameObject)Instantiate(prefab);
            RevivalPanel.transform.parent = Windows.transform;
            RevivalPanel.transform.localScale = Vector3.one;
            RevivalPanel.transform.localPosition = Vector3.zero;
            IsDie = true;
            _UICamera.eventReceiverMask = 4096;
            _Camera.cullingMask = 4096;
            DieExp.layer = CHAT;
            RevivalPanel.layer = CHAT;
            RevivalController revival = RevivalPanel.GetComponent<RevivalController>();
            revival._UIMsgReceive = this;
            revival.SetDieDate(WhoKillMe);
        }
    }
    private void loadKaifu(UnityEngine.Object prefab, object param)
    {
        if (UIPanelState == KAIFU && KaifuPanelFlag && kaifuPanel == null)
        {
            kaifuPanel = (GameObject)Instantiate(prefab);
            kaifuPanel.transform.parent = _BGController.transform;
            kaifuPanel.transform.localScale = Vector3.one;
            SetDepth(kaifuPanel, SET, 0);
            kaifuPanel.transform.localPosition = new Vector3(0, -8, 0);
            _GamePanelOut.OutTarget = GamePanelOut.PanelName.QUITKAIFU;
            kaifuController = kaifuPanel.GetComponent<KaifuActivityPanel>();
            kaifuController.mFromID = (int)param;
            JiaZai.transform.localPosition = new Vector3(100, JiaZai.transform.localPosition.y, JiaZai.transform.localPosition.z);
        }
    }
    private void loadRECHARGEACTIVITY(UnityEngine.Object prefab, object param)
    {
        if (rechargeActivityPanel == null && rechargeActivityFlag && param != null)
        {
            rechargeActivityPanel = (GameObject)Instantiate(prefab);
            rechargeActivityPanel.transform.parent = _BGController.transform;
            rechargeActivityPanel.transform.localScale = Vector3.one;
            rechargeActivityPanel.transform.localPosition = Vector3.zero;
            rechargeActivity = rechargeActivityPanel.GetComponent<RechargeActivity>();
            rechargeActivity._UiMsgReceive = this;
            rechargeActivity.mItemTipPanel = this.itemTipPanel;
            Global.UIOpenSound();
            JiaZai.SetActive(false);
            _GamePanelOut.OutTarget = GamePanelOut.PanelName.QUITRECHARGEACTIVITY;
            Dictionary<object, object> paraList = (Dictionary<object, object>)param;
            rechargeActivity.Init((int)paraList["talkid"], (string)paraList["msg"]);
        }
    }
    private void loadOFFLINE(UnityEngine.Object prefab, object param)
    {
        if (UIPanelState == OFFLINE && offLineFlag && offLinePanel == null && param != null)
        {
            offLinePanel = (GameObject)Instantiate(prefab);
            offLinePanel.transform.parent = _BGController.transform;
            offLinePanel.transform.localScale = Vector3.one;
            offLinePanel.transform.localPosition = Vector3.zero;
            offline = offLinePanel.GetComponent<Offline>();
            Global.UIOpenSound();
            JiaZai.SetActive(false);
            _GamePanelOut.OutTarget = GamePanelOut.PanelName.QUITOFFLINEPANEL;
            Dictionary<object, object> paraList = (Dictionary<object, object>)param;
            offline.mlittleMap = littleMap;
            offline.Init((string)paraList["msg"]);
        }
    }
    private void loadMount(UnityEngine.Object prefab, object param)
    {
        if (UIPanelState == MOUNT && MountFlag && MountPanel == null)
        {
            MountPanel = (GameObject)Instantiate(prefab);
            MountPanel.transform.parent = _BGController.transform;
            MountPanel.transform.localScale = Vector3.one;
            MountPanel.transform.localPosition = Vector3.zero;
            SetDepth(MountPanel, SET, 0);
            mount = MountPanel.GetComponent<Mount>();
            mount.Init((string)param);
            Global.mInterClient.IconTalk("MountSystem", string.Empty, "200");
            Global.UIOpenSound();
            JiaZai.SetActive(false);
        }
    }
    private void loadZhuanShengShiZhe(UnityEngine.Object prefab, object param)
    {
        if (UIPanelState == ZHUANSHENGSHIZHE && ZhuanShengShiZheFlag && ZhuanshengPanel == null)
        {
            ZhuanshengPanel = (GameObject)Instantiate(prefab);
            ZhuanshengPanel.transform.parent = Windows.transform;
            ZhuanshengPanel.transform.localScale = Vector3.one;
            ZhuanshengPanel.transform.localPosition = Vector3.zero;
            Zhuanshengshizhe zhuan = ZhuanshengPanel.GetComponent<Zhuanshengshizhe>();
            zhuan.setMessage(param as XmlDataParse);
            Global.UIOpenSound();
            JiaZai.SetActive(false);
        }
    }
    #region 回到登录&&内存泄漏动态判断
    #region 动态监听
    private void ClearEventTrigger()
    {
        InitObservers();
        if (_ClearData != null)
            _ClearData();
    }
    private void ClearAssetLoad()
    {
        _clearJob.Invoke(TaskType.MAP);
        InterSource.StaticData.ClearAll();
    }
    //初始化容器
    private void InitObservers()
    {
        //委托
        _ClearData = ClearAssetLoad;
        if (NewFunctionNoticeController.Instance != null)
            _ClearData += NewFunctionNoticeController.Instance.ClearAll;
        _ClearData += XmlDataParse.mInstance.taskLabelData.ClearLabels;
    }
    #endregion 动态监听
    private void BackToLogin(bool shouldCallLogin = true)
    {
        if (_LoginController.mBg != null)
        {
            _LoginController.ShowStaticBG();
        }

        if (mNewFunctionTipsSpecial != null)
            mNewFunctionTipsSpecial.DestroyTheEnd();

        if (DisplayMap.mLayerEffect != null)
        {
            for (int i = 0; i < DisplayMap.mLayerEffect.Count; i++)
            {
                if (DisplayMap.mLayerEffect[i] != null)
                {
                    DisplayMap.mLayerEffect[i].DestroyTheEnd();
                    DisplayMap.mLayerEffect[i].Init();
                    DisplayMap.mLayerEffect[i].gameObject.SetActive(false);
                }
            }
            DisplayMap.mLayerEffect.Clear();
        }

        ClearEventTrigger();
        GameCameraEffect.DestroyMapLoading();
        _LoginController.mCheckNet = false;
        mDelayDialog = false;
        mBackState = BackStateFromGame.BACK_STATE_LOGIN;
        mBgState = BgState.STATE_LOGIN;
        InterSource.Msgparam msgparam = new InterSource.Msgparam();
        msgparam.msgType = (int)Msghead.MessageType.UI_GAMESCENE_GO;
        uiToui(msgparam);
        if (mDisposeFlag != null)
        {
            mDisposeFlag.Clear();
            mDisposeFlag = null;
        }
        _tenLoopSound.GetComponent<AudioSource>().Stop();

        if (_GamePanelController.gameObject.activeSelf)
        {
            mShortcutBar.NewFunctionTip.OutTip();
        }

        CleanLoginData();

        if (mIsGameBack)
        {//如果游戏登录界面已存在，重新登录界面应关闭
            mIsGameBack = false;
            if (shouldCallLogin)
            {//整个游戏完全退出后，重新登录平台方面界面
                m_Recieve.SwitchAccount();
            }
        }
    }

    private void CleanLoginData()
    {
        ClearEventTrigger();
        InterSource.Msgparam msgparam = new InterSource.Msgparam();
        if (mNewFunctionTipsSpecial != null)
            mNewFunctionTipsSpecial.DestroyTheEnd();

        if (DisplayMap.mLayerEffect != null)
        {
            for (int i = 0; i < DisplayMap.mLayerEffect.Count; i++)
            {
                if (DisplayMap.mLayerEffect[i] != null)
                {
                    DisplayMap.mLayerEffect[i].DestroyTheEnd();
                    DisplayMap.mLayerEffect[i].Init();
                    DisplayMap.mLayerEffect[i].gameObject.SetActive(false);
                }
            }
            DisplayMap.mLayerEffect.Clear();
        }

        GameCameraEffect.DestroyMapLoading();
        mIsGameBack = true;
        _ChatMessage.ItemList.Clear();
        ChatMessage.isChangItem = false;
        OplayerS.OpenOtherPlayer(false, true);
        if (DisplayMap.mVDDPreLoader != null)
        {
            DisplayMap.mVDDPreLoader.DestroyTheEnd();
            DisplayMap.mVDDPreLoader = null;
        }
        if (DisplayMap.ChangeCameraSize)
        {
            LoginController.startChange = false;
            UICamera.mainCamera.orthographicSize = 1;
        }
        if (DisplayMap.mTarget != null)
        {
            DisplayMap.mTarget.StopMove();
        }

        DisplayMap.mIsCrossAuto = false;
        DisplayMap.mUpdatePos = false;
        DisplayMap.mIsOutHookPoint = false;
        _DisplayGround.isingame = false;
        OplayerS.CloseAllPanel();
        lock (queue)
        {
            queue.Clear();
        }
        DisplayMap.mConnectState = 0;//断线状态置为未连接
        DisplayMap.mIsAutoLogin = false;//是否自动登陆置为false;开始可以自动登陆
        

        if (newPlayerTipsPanel != null)
        {
            msgparam.msgType = (int)Msghead.MessageType.NEWPLAYER_DESTROY;
            uiToui(msgparam);
        }

        Global.mInterClient.DestroyTheEnd();

        if(DisplayMap.mTarget != null)
        {
            DisplayMap.mTarget.DestroyTheEnd(true);
            Destroy(DisplayMap.mTarget.gameObject);
        }


        if(!littleMap.ShowRightTop)
            littleMap.PickUpMapPanel();

        littleMap.CancelTips();
        DisplayMap.CleanData(true);
        _xmlDataParse.CleanData();
        DisplayMap.DestroyTheEnd(true);
        _gameMsgReceive.MeetList.Clear();
        _gameMsgReceive.CleanPlayerItem();
        if (fuliPanel != null)
        {
            Destroy(fuliPanel);
            fuliPanel = null;
            fuliFlag = false;
        }
        if (fbcounttimePanel != null)
        {
            FBCOUNTTIME fightBackCountTime = fbcounttimePanel.GetComponent<FBCOUNTTIME>();
            if (fightBackCountTime.TimeAnchor != null)
                Destroy(fightBackCountTime.TimeAnchor);
            Destroy(fbcounttimePanel);
            fbcounttimePanel = null;
            fbcountopenFlag = false;
        }
        if (pkcounttimePanel != null)
        {
            Destroy(pkcounttimePanel);
            pkcounttimePanel = null;
            pkcountopenFlag = false;
        }
        if (zyzPanel != null)
        {
            Destroy(zyzPanel);
            zyzPanel = null;
            zyzopenFlag = false;
        }
        ShowLeftTaskPanel(true);
        if (teaminvitePanel != null)
        {
            Destroy(teaminvitePanel);
            teaminvitePanel = null;
            TeamInviteopenFlag = false;
        }
        if (teamreqPanel != null)
        {
            Destroy(teamreqPanel);
            teamreqPanel = null;
            TeamReqopenFlag = false;
        }
        _xmlDataParse.TaskButtonClick();
        AutoHGHYTask = false;



        foreach (int i in TipsNum)//清空所有tips
        {
            if (i == TSTIPS)
            {
                if (mTSTIPSList.Count > 0)
                {
                    for (int j = 0; j < mTSTIPSList.Count; j++)
                    {
                        Destroy(mTSTIPSList[j]);
                    }
                    mTSTIPSList.Clear();
                }
                continue;
            }
            ClosePanel(i, true);
        }

        Liveaddpoint = 0;
        mEmailNum = 0;
        mServerNowTime = RCHDCount = OldRCHDCount = 0;
        TipsNum.Clear();
        RecPKHDTS = true;
        SetDepth(JiaZai, 5, 0);
        if (itemTipPanel.gameObject.activeSelf)
        {
            itemTipPanel.gameObject.SetActive(false);
        }
        DisplayMap.mAutoFightState = 0;
        _LoginController.GameCon.SetActive(false);
        _gameMsgReceive.Buff.transform.parent = _GamePanelController.transform.parent;
        _gameMsgReceive.Buff.RemoveAllBuffItem();
        _LoginController.LittleMap.SetActive(false);
        CloseTips();
        ShowJiHuo = ShowVIP = 0;
        msgparam.msgType = 1;
        uiToui(msgparam);

        if (mPubGuideTip != null)
            mPubGuideTip.On_Destroy(true);

        littleMap.SetXSHDTime(0);
        DisplayMap.mWorldExp = 0;
        DisplayMap.ChangeMapLoading = false;
        DisplayMap.initflag = false;
        DisplayMap.mFlyToFight = false;
        DisplayMap.mOneSkill = 0;

        DisplayMap.mIsDoTask = false;
        DisplayMap.mLastFindTargetID = 0;
        DisplayMap.mLastFindTargetName = string.Empty;
        DisplayMap.mTmzcState = string.Empty;
        XmlDataParse.mIsFirstOpenTask = true;

        DestroyGuildTipsPanel();

        PanelOut(false);


        if (mTaskTips.activeSelf)
        {
            mTaskTips.SetActive(false);
        }
        if (smelterTipsPanel != null)
        {
            UnityEngine.Object.Destroy(smelterTipsPanel);
            smelterTipsPanel = null;
            if (_smelterTipsSound != null)
                _smelterTipsSound.GetComponent<AudioSource>().Stop();
        }


        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// 当前模式-1为选择人物界面时，退到登录界面
    /// </summary>
    private void BackToSelectChar()
    {
        if (_LoginController.mBg != null)
        {
            _LoginController.ShowStaticBG();
        }

        if (DisplayMap.mLayerEffect != null)
        {
            for (int i = 0; i < DisplayMap.mLayerEffect.Count; i++)
            {
                if (DisplayMap.mLayerEffect[i] != null)
                {
                    DisplayMap.mLayerEffect[i].DestroyTheEnd();
                    DisplayMap.mLayerEffect[i].Init();
                    DisplayMap.mLayerEffect[i].gameObject.SetActive(false);
                }
            }
            DisplayMap.mLayerEffect.Clear();
        }

        if (mNewFunctionTipsSpecial != null)
            mNewFunctionTipsSpecial.DestroyTheEnd();
        GameCameraEffect.DestroyMapLoading();
        ClearEventTrigger();
        _LoginController.mCheckNet = false;
        mDelayDialog = false;
        mBackState = BackStateFromGame.BACK_STATE_SELECTCHAR;
        mBgState = BgState.STATE_SELECTCHAR;
        InterSource.Msgparam msgparam = new InterSource.Msgparam();
        msgparam.msgType = 5138;
        uiToui(msgparam);
        msgparam.msgType = (int)Msghead.MessageType.UI_GAMESCENE_GO;
        uiToui(msgparam);
        if (mDisposeFlag != null)
        {
            mDisposeFlag.Clear();
            mDisposeFlag = null;
        }

        _tenLoopSound.GetComponent<AudioSource>().Stop();

        if (_GamePanelController.gameObject.activeSelf)
        {
            mShortcutBar.NewFunctionTip.OutTip();
        }
    }
    #endregion
}
