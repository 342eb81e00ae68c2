/*
 * Tears down the in-game UI and player state when the game scene is left, either to go back to the
 * login flow or to reconnect after the connection drops, and shows the no-network tip when there
 * is no player in the scene. IsBackToLogin sends the reconnect case to GoConnectAgain, which sets
 * the auto-login and back-state flags and then runs CleanConnectAgainData. CleanSelectCharData and
 * CleanConnectAgainData destroy nearly the same panels and reset nearly the same static DisplayMap
 * fields. Both also send REINESTABLISH through uiToui. SetDepth orders panel rendering, and three
 * string helpers strip digits out of keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Engine;
using Engine.Utility;
using InterMsg;
using UnityEngine;

public partial class UIMsgReceive : MonoBehaviour
{
    /// <summary>
    /// Plain int codes for the background shown behind the UI: 1 is login, 2 is character select, 3
    /// is the no-network tip.
    /// </summary>
    public class BgState
    {
        public const int STATE_LOGIN = 1;
        public const int STATE_SELECTCHAR = 2;
        public const int STATE_NONETWORKTIPS = 3;
    }

    /// <summary>
    /// Codes for where the game goes after leaving the scene. GoConnectAgain stores
    /// BACK_STATE_CONNECTAGAIN in mBackState.
    /// </summary>
    public class BackStateFromGame
    {
        //在游戏界面中没有重新选择角色的选项
        public const int BACK_STATE_NONE = 0;
        public const int BACK_STATE_LOGIN = 1;
        public const int BACK_STATE_SELECTCHAR = 2;
        public const int BACK_STATE_CONNECTAGAIN = 3;
    }

    private delegate void AddJob(AssetInfo info);
    private delegate void ClearJob(TaskType taskType);
    private delegate void ClearDataEventHandler();

    /// <summary>
    /// Tears down the whole game scene before going back to character select. The player object
    /// is stopped before it is destroyed. Unloading assets and running the GC happen last, after
    /// every panel and cache reference has been dropped.
    /// </summary>
    void CleanSelectCharData()
    {

        this.ClearEventTrigger();
        this.GameCameraEffect.InMap();
        
        // One Msgparam is reused for every message in this method. Each uiToui call sends whatever
        // msgType holds at that moment, so the value is overwritten for NEWPLAYER_DESTROY and then
        // for REINESTABLISH.
        InterSource.Msgparam _msg = new InterSource.Msgparam();
        _msg.msgType = (int) Msghead.MessageType.UI_GAMESCENE_GO;
        this.uiToui(_msg); 
        // Null entries are skipped. Each live layer effect is destroyed, re-initialised and
        // hidden, and only after the loop is the list emptied, so no reference to an old effect
        // remains.
        if (null != DisplayMap.mLayerEffect)
        {
            for (int iEffect = 0; iEffect < DisplayMap.mLayerEffect.Count; iEffect++)
            {
                if (null != DisplayMap.mLayerEffect[iEffect])
                {
                    DisplayMap.mLayerEffect[iEffect].DestroyTheEnd();
                    DisplayMap.mLayerEffect[iEffect].Init();
                    DisplayMap.mLayerEffect[iEffect].gameObject.SetActive(false);
                }
            }
            DisplayMap.mLayerEffect.Clear();
        }

        if (null != mNewFunctionTipsSpecial)
        {
            mNewFunctionTipsSpecial.DestroyTheEnd();
        }
        OplayerS.OpenOtherPlayer(false, true);
        if (null != DisplayMap.mVDDPreLoader)
        {
            DisplayMap.mVDDPreLoader.DestroyTheEnd();
            DisplayMap.mVDDPreLoader = null;
        }
        // Under ChangeCameraSize the UI camera goes back to orthographic size 1 and
        // LoginController.startChange is cleared. ShowNoNetworkTips and GoConnectAgain repeat this
        // step.
        if (DisplayMap.ChangeCameraSize)
        {
			LoginController.startChange = false;
			UICamera.mainCamera.orthographicSize = 1;
		}
		if (null != DisplayMap.mTarget)
		{
            DisplayMap.mTarget.StopMove();
		}
        DisplayMap.mIsCrossAuto = false;
        DisplayMap.mUpdatePos = false;
        DisplayMap.mIsOutHookPoint = false;
        _DisplayGround.isingame = false;
        OplayerS.CloseAllPanel();
        // The lock is taken on queue itself, so Clear cannot interleave with other code that locks
        // the same object.
        lock (queue) //设置线程锁
        {
            queue.Clear();
        }

        // NEWPLAYER_DESTROY is sent only when the new-player tips panel exists.
        if (null != newPlayerTipsPanel)
        {
            _msg.msgType = (int)Msghead.MessageType.NEWPLAYER_DESTROY;
            this.uiToui(_msg);
        }

        // The client is torn down before the player object, which is then destroyed both through
        // its own DestroyTheEnd and through Unity's Destroy.
        Global.mInterClient.DestroyTheEnd();
        if (null != DisplayMap.mTarget)
        {
            DisplayMap.mTarget.DestroyTheEnd(true);
            Destroy(DisplayMap.mTarget.gameObject);
        }

        // For each popup below, destroying it, nulling its field and clearing its open flag keep
        // the three in step. Later code can then treat a null field as "not open" and create the
        // popup again.
        if (fuliPanel != null)
        {
            Destroy(fuliPanel);
            fuliPanel = null;
            fuliFlag = false;
        }

        if (fbcounttimePanel != null)
        {
            // The countdown's TimeAnchor is destroyed on its own before the panel itself.
            FBCOUNTTIME fb = fbcounttimePanel.GetComponent<FBCOUNTTIME>();

            if (fb.TimeAnchor != null)
            {
                Destroy(fb.TimeAnchor);
            }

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

        // Shows the left task panel again, together with its sibling draw-call object; see
        // ShowLeftTaskPanel.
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

        if (smelterTipsPanel != null)
        {
            Destroy(smelterTipsPanel);
            smelterTipsPanel = null;
            if (_smelterTipsSound != null)
            {
                _smelterTipsSound.GetComponent<AudioSource>().Stop();
            }
        }

        // The item tip is only hidden, not destroyed, because it is a persistent panel.
        if (itemTipPanel.gameObject.activeSelf)
            itemTipPanel.gameObject.SetActive(false);

        // Closes every panel whose id is recorded in TipsNum. TipsNum is cleared only after the
        // loop, because clearing it inside the foreach would break the enumerator.
        foreach (int index in TipsNum)
        {
            ClosePanel(index, true);
        }

        // The minimap panel is picked up only when it is not already showing at the top right.
        if (littleMap.ShowRightTop == false)
            littleMap.PickUpMapPanel();
        Liveaddpoint = 0;
        mEmailNum = 0;
        // The chained assignment sets all three counters to 0.
        mServerNowTime = RCHDCount = OldRCHDCount = 0;
        TipsNum.Clear();
        RecPKHDTS = true;
        SetDepth(JiaZai, 5); //将加载界面放于最底层
        littleMap.CancelTips();
        _ChatMessage.ItemList.Clear();
        ChatMessage.isChangItem = false;
        DisplayMap.ChangeMapLoading = false;
        DisplayMap.mAutoFightState = 0;
        DisplayMap.CleanData();
        _xmlDataParse.CleanData();
        DisplayMap.DestroyTheEnd(false);
        _gameMsgReceive.MeetList.Clear();
        _gameMsgReceive.CleanPlayerItem();
        _LoginController.GameCon.SetActive(false);
        _gameMsgReceive.Buff.transform.parent = _GamePanelController.transform.parent; //将头顶BUFF图标放入LoginController之中
        _gameMsgReceive.Buff.RemoveAllBuffItem();
        _LoginController.LittleMap.SetActive(false);
        // EnterGame runs before REINESTABLISH is sent, and the remaining static DisplayMap fields
        // are reset afterwards.
        _LoginController.EnterGame();
        _msg.msgType = (int)Msghead.MessageType.REINESTABLISH;
        this.uiToui(_msg);
        if (mPubGuideTip != null)
            mPubGuideTip.On_Destroy(true);
        littleMap.SetXSHDTime(0);
        DisplayMap.mWorldExp = 0;
        DisplayMap.initflag = false;
        DisplayMap.mFlyToFight = false;
        DisplayMap.mOneSkill = 0;
        DisplayMap.mIsDoTask = false;
        DisplayMap.mLastFindTargetID = 0;
        DisplayMap.mLastFindTargetName = string.Empty;
        DisplayMap.mTmzcState = string.Empty;
        XmlDataParse.mIsFirstOpenTask = true;
        CloseTips();
        ShowJiHuo = ShowVIP = 0;
        DestroyGuildTipsPanel();
        PanelOut(false);

        if (mTaskTips.activeSelf)
        {
            mTaskTips.SetActive(false);
        }

        // UnloadUnusedAssets frees only assets that nothing references any more, and it completes
        // asynchronously because its AsyncOperation is not waited on here.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Does anything only when no no-network panel is open and no player object exists, so repeated
    /// calls while the tip is up do nothing. Any reconnect tip is closed first, so the two tips are
    /// never open together. This path calls PanelOut(true), while both teardown methods call
    /// PanelOut(false).
    /// </summary>
    void ShowNoNetworkTips()
    {
        if ((null == noNetworkTipsPanel) && (null == DisplayMap.mTarget))
        {
            if (null != _LoginController.mBg)
            {
                _LoginController.ShowStaticBG();
            }
            if (null != mNewFunctionTipsSpecial)
            {
                mNewFunctionTipsSpecial.DestroyTheEnd();
            }

            DisplayMap.ChangeMapLoading = false;
            _LoginController.mCheckNet = false;

            // The looping sound is stopped before the login sound starts, so the two do not
            // overlap.
            _tenLoopSound.GetComponent<AudioSource>().Stop();

            PlayDengLuSound();

            InterSource.Msgparam _msg = new InterSource.Msgparam();

            OplayerS.OpenOtherPlayer(false, true);

            if (null != DisplayMap.mVDDPreLoader)
            {
                DisplayMap.mVDDPreLoader.DestroyTheEnd();
                DisplayMap.mVDDPreLoader = null;
            }

            if (DisplayMap.ChangeCameraSize)
            {
                LoginController.startChange = false;
                UICamera.mainCamera.orthographicSize = 1;
            }

            // The reconnect tip is closed through ClosePanel using its message id.
            if (null != connectAgainTipsPanel)
            {
                ClosePanel((int)Msghead.MessageType.CONNECT_AGAIN_TIPS, true);
            }

            if (null == noNetworkTipsPanel)
            {
                _msg.msgType = (int)Msghead.MessageType.NO_NETWORKTIPS;
                this.uiToui(_msg);
            }

            if (smelterTipsPanel != null)
            {
                Destroy(smelterTipsPanel);
                smelterTipsPanel = null;
                if (_smelterTipsSound != null)
                {
                    _smelterTipsSound.GetComponent<AudioSource>().Stop();
                }
            }

            if (itemTipPanel.gameObject.activeSelf)
            {
                itemTipPanel.gameObject.SetActive(false);
            }

            DisplayMap.mUpdatePos = false;
            DisplayMap.mIsOutHookPoint = false;
            DestroyGuildTipsPanel();
            PanelOut(true);
            OplayerS.CloseAllPanel();
        }
    }

    /// <summary>
    /// Swaps in the static login background if one exists, then calls m_Recieve.isSessionValid().
    /// </summary>
    void ShowConnectAgainTips()
    {
        if (null != _LoginController.mBg)
        {
            _LoginController.ShowStaticBG();
        }
        m_Recieve.isSessionValid();
    }

    /// <summary>
    /// ClearEventTrigger runs even on the early return. When a reconnect tip panel is already open,
    /// nothing else happens, so a second call cannot repeat the teardown.
    /// </summary>
    void GoConnectAgain()
    {
        this.ClearEventTrigger();
        if (null != connectAgainTipsPanel)
        {
            return;
        }
        _LoginController.mCheckNet = false;
        GameCameraEffect.DestroyMapLoading();

        // Marks the next login as automatic and records that the game is leaving through
        // reconnect, before any teardown runs.
        mDelayDialog = false;
        DisplayMap.mIsAutoLogin = true;

        mBackState = BackStateFromGame.BACK_STATE_CONNECTAGAIN;

        if (DisplayMap.ChangeCameraSize)
        {
			LoginController.startChange = false;
			UICamera.mainCamera.orthographicSize = 1;
		}

        InterSource.Msgparam _msg = new InterSource.Msgparam();
        // RED_FIRE_BAG is sent before the teardown, while the game panels still exist.
        _msg.msgType = (int) Msghead.MessageType.RED_FIRE_BAG;
        this.uiToui(_msg);
        CleanConnectAgainData();

        _tenLoopSound.GetComponent<AudioSource>().Stop();

        PlayDengLuSound();

        // The new-function tip is dismissed only when the game panel is still active.
        if (_GamePanelController.gameObject.activeSelf)
        {
            mShortcutBar.NewFunctionTip.OutTip();
        }
    }

    /// <summary>
    /// Follows the same teardown as CleanSelectCharData, with some differences. It also sends
    /// CONNECTAGAIN and closes the select-character and create-character panels. It does not reset
    /// layer effects or call GameCameraEffect.InMap.
    /// </summary>
    void CleanConnectAgainData()
    {
        this.ClearEventTrigger();
        InterSource.Msgparam _msg = new InterSource.Msgparam();
        _msg.msgType = (int)Msghead.MessageType.UI_GAMESCENE_GO;
        this.uiToui(_msg);
		// msgType on the same Msgparam is overwritten, so a second message goes out right after
		// UI_GAMESCENE_GO.
		_msg.msgType = (int) Msghead.MessageType.CONNECTAGAIN;
	    this.uiToui(_msg);

		if (null != DisplayMap.mTarget)
		{
            DisplayMap.mTarget.StopMove();
		}

        DisplayMap.ChangeMapLoading = false;
        DisplayMap.mIsCrossAuto = false;
        DisplayMap.mUpdatePos = false;
        DisplayMap.mIsOutHookPoint = false;
        _DisplayGround.isingame = false;
        lock (queue) //设置线程锁
        {
            queue.Clear();
        }

        // ClosePanel is called with the panel's message id, and the field is then nulled
        // explicitly.
        if (null != selectCharacterPanel)
        {
            ClosePanel((int)Msghead.MessageType.SELECT_CHAR, true);
            selectCharacterPanel = null;
        }
		
        if (null != createCharacterPanel)
        {
            ClosePanel((int)Msghead.MessageType.CREATE_CHAR, true);
            createCharacterPanel = null;
        }
        Global.mInterClient.DestroyTheEnd();

        if (null != newPlayerTipsPanel)
        {
            _msg.msgType = (int)Msghead.MessageType.NEWPLAYER_DESTROY;
            this.uiToui(_msg);
        }

        if (null != DisplayMap.mTarget)
        {
            DisplayMap.mTarget.DestroyTheEnd(true);
            Destroy(DisplayMap.mTarget.gameObject);
        }
        if (fuliPanel != null)
        {
            Destroy(fuliPanel);
            fuliPanel = null;
            fuliFlag = false;
        }

        if (fbcounttimePanel != null)
        {
            FBCOUNTTIME fb = fbcounttimePanel.GetComponent<FBCOUNTTIME>();

            if (fb.TimeAnchor != null)
            {
                Destroy(fb.TimeAnchor);
            }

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

        foreach (int index in TipsNum)
        {
            ClosePanel(index, true);
        }
        Liveaddpoint = 0;
        mEmailNum = 0;
        mServerNowTime = RCHDCount = OldRCHDCount = 0;
        TipsNum.Clear();
        RecPKHDTS = true;
        SetDepth(JiaZai, 5);		//将加载界面放于最底层

        if (smelterTipsPanel != null)
        {
            Destroy(smelterTipsPanel);
            smelterTipsPanel = null;
            if (_smelterTipsSound != null)
            {
                _smelterTipsSound.GetComponent<AudioSource>().Stop();
            }
        }

        if (itemTipPanel.gameObject.activeSelf)
        {
            itemTipPanel.gameObject.SetActive(false);
        }

        if (littleMap.ShowRightTop == false)
            littleMap.PickUpMapPanel();

        littleMap.CancelTips();
        _ChatMessage.ItemList.Clear();
        ChatMessage.isChangItem = false;
        OplayerS.CloseAllPanel();
        DisplayMap.mAutoFightState = 0;
        DisplayMap.CleanData();
        DisplayMap.DestroyTheEnd(false);
        _LoginController.GameCon.SetActive(false);
        _gameMsgReceive.Buff.transform.parent = _GamePanelController.transform.parent; //将头顶BUFF图标放入LoginController之中
        _gameMsgReceive.Buff.RemoveAllBuffItem();
        _LoginController.LittleMap.SetActive(false);
        _gameMsgReceive.CleanPlayerItem();
        _xmlDataParse.CleanData();
        XmlDataParse.mIsFirstOpenTask = true;		//玩家回到登陆界面后，需要再次设置它
        DestroyGuildTipsPanel();
        PanelOut(false);

        if (mTaskTips.activeSelf)
        {
            mTaskTips.SetActive(false);
        }

        CloseTips();
        ShowJiHuo = ShowVIP = 0;
        _LoginController.EnterGame();
        _msg.msgType = (int)Msghead.MessageType.REINESTABLISH;
        this.uiToui(_msg);

        if (mPubGuideTip != null)
            mPubGuideTip.On_Destroy(true);
        littleMap.SetXSHDTime(0);
        DisplayMap.mWorldExp = 0;
        DisplayMap.initflag = false;
        DisplayMap.mFlyToFight = false;
        DisplayMap.mOneSkill = 0;
        DisplayMap.mIsDoTask = false;
        DisplayMap.mLastFindTargetID = 0;
        DisplayMap.mLastFindTargetName = string.Empty;
        DisplayMap.mTmzcState = string.Empty;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Both branches leave the game scene: false calls BackToLogin(true), and true goes through
    /// GoConnectAgain and its early-return guard.
    /// </summary>
    public void IsBackToLogin(bool is_backtologin)
    {
        //is_backtologin = true 断线重连
        //is_backtologin = false 返回登陆界面
        if (!is_backtologin)
        {
		   this.BackToLogin(true);
        }
        else
        {
		    this.GoConnectAgain();
        }
    }

    /// <summary>
    /// Does nothing when loadController is null. Type 1 in SetDepth pins the loading panel's render
    /// queue, so Depth 0 puts it at DefaultRQ.
    /// </summary>
    public void ShowLoadingBar(int Type = 0, int Depth = 0)
    {
        if (null != loadController)
        {
            SetDepth(loadController.gameObject, Depth, 1);
            loadController.StartLoadProcess(Type, false);
        }
    }


    /// <summary>
    /// Each of the three tip panels is closed through ClosePanel with false, and its field is
    /// nulled; only the RCHD tip also has a flag to clear.
    /// </summary>
    void CloseTips()
    {
        if (RCHDtips != null)
        {
            ClosePanel(RCHDTIPS, false);
            RCHDtips = null;
            RCHDtipsFlag = false;
        }

        if (getSpiritTipsPanel != null)
        {
            ClosePanel(GETSPIRITTIPS, false);
            getSpiritTipsPanel = null;
        }

        if (spiritTipsPanel != null)
        {
            ClosePanel(SPIRITTIPS, false);
            spiritTipsPanel = null;
        }
    }

    /// <summary>
    /// Coroutine that waits 0.1 seconds before touching the login UI. A null or empty message shows
    /// nothing, and a non-string param makes the cast throw.
    /// </summary>
    IEnumerator SessionClosed(object param)
    {
        yield return new WaitForSeconds(0.1f);

        string tips = (string)param;

        if (!string.IsNullOrEmpty(tips))
        {
            _LoginController.tipsText.text = tips;
            _LoginController.mAuthenTips.SetActive(true);
        }
    }

    /// <summary>
    /// Removes the window id from both dictionaries when present, skipping any dictionary that is
    /// null. The minimap's activity display is then refreshed even if nothing was removed.
    /// </summary>
    public void ActivityNumHangder(int windowsId)
    {
        if (null != mDisposeFlag)
        {
            if (mDisposeFlag.ContainsKey(windowsId))
            {
                mDisposeFlag.Remove(windowsId);
            }
        }
        if (null != mActivityNum)
        {
            if (mActivityNum.ContainsKey(windowsId))
            {
                mActivityNum.Remove(windowsId);
            }
        }
        littleMap.SetActivityParam();
    }

	/// <summary>
	/// Requests mount descriptions for six tiers of three mounts, so 18 requests for jobs 100, 101
	/// and 102. The switch resets the base id on each pass, and each tier adds 10000000 to it.
	/// </summary>
	public void GetMountData(){
		int MountId = 0;
		for(int i = 0; i < 6; i++){
			switch (Global.mInterClient.mMainCharacter.mJob)
			{
				case 100:
					MountId = 10101001;
					break;
				case 101:
					MountId = 10201001;
					break;
				case 102:
					MountId = 10301001;
					break;
			}
			// Worked example for job 101 and i = 2: the base becomes 10201001 + 20000000 =
			// 30201001. The inner loop then requests 30201001, 30202001 and 30203001.
			MountId = MountId + 10000000 * i;
			for(int j = 0; j < 3; j++){
				Global.mInterClient.GetMountDesp(MountId + 1000 * j);
			}
		}
	}

    /// <summary>
    /// Does nothing when the object has no UIPanel.
    /// </summary>
    public void SetDepth(GameObject mPanel, int mDepth, int Type = 0)
    {
        //mDepth取值范围0-8
        UIPanel tp = mPanel.GetComponent<UIPanel>();

        if (tp != null)
        {
            tp.depth = mDepth;

            // With Type 1 the panel gets a fixed render queue at DefaultRQ plus its depth, so
            // depth 5 renders at DefaultRQ + 5. Any other Type leaves the queue automatic.
            if (Type == 1)
            {
                tp.renderQueue = UIPanel.RenderQueue.StartAt;
                tp.startingRenderQueue = DefaultRQ + mDepth;	//这里有可能放入队列时候，会产生跳跃或者+1，还是保持所有渲染按照panel的顺序进行渲染
            }
            else
            {
                tp.renderQueue = UIPanel.RenderQueue.Automatic;
            }

            // This rule applies only to the listed popup panels. If a guild tip of any kind other
            // than LeaveFB is open, the popup is forced to depth 8 with an automatic queue, which
            // overrides a Type 1 setting. Otherwise it moves to sorting layer "Layer 2" only when
            // the attribute, mount, wing or property panel is open.
            if ((mPanel == teaminvitePanel) || (mPanel == teamreqPanel) || (mPanel == vipalertPanel) || (mPanel == changItemTipsPanel) ||
                (mPanel == activateTipsPanel) || (mPanel == taskTipsPanel) || (mPanel == FCM))
            {
                if (guildTipsPanel != null)
                {
                    GuildTips gt = guildTipsPanel.GetComponent<GuildTips>();

                    if (gt.mType != GuildTips.GuildType.LeaveFB)
                    {
                        tp.depth = 8;
                        tp.renderQueue = UIPanel.RenderQueue.Automatic;
                    }
                    else
                    {
                        if ((attributePanel != null) || (MountPanel != null) || (wingPanel != null) || (PlayerPropertyPanel != null))
                            tp.sortingLayerName = "Layer 2";
                    }
                }
                else if ((attributePanel != null) || (MountPanel != null) || (wingPanel != null) || (PlayerPropertyPanel != null))
                    tp.sortingLayerName = "Layer 2";
            }
        }
    }

    /// <summary>
    /// Shows or hides the left task panel together with a sibling named "2_ShouFang_DrawCall1"
    /// under the same parent. If that sibling is missing, only a log line is written and the panel
    /// itself is still toggled.
    /// </summary>
    void ShowLeftTaskPanel(bool show)
    {
        LeftTaskPanel.SetActive(show);

        if (LeftTaskPanel.transform.parent.FindChild("2_ShouFang_DrawCall1"))
        {
            LeftTaskPanel.transform.parent.FindChild("2_ShouFang_DrawCall1").gameObject.SetActive(show);
        }
        else
        {
            Debug.Log("don`t find gameobject with name <2_ShouFang_DrawCall1>");
        }
    }

    /// <summary>
    /// Deletes every digit character, so "ab12c3" becomes "abc".
    /// </summary>
    public string RemoveNumber(string key)
    {
        return System.Text.RegularExpressions.Regex.Replace(key, @"\d", string.Empty);
    }

    /// <summary>
    /// Keeps only digit characters, so "ab12c3" becomes "123". The starred pattern also matches
    /// empty spans, but replacing those with nothing changes nothing.
    /// </summary>
    public string RemoveNotNumber(string key)
    {
        return System.Text.RegularExpressions.Regex.Replace(key, @"[^\d]*", string.Empty);
    }
    /// <summary>
    /// Cuts off the digits that follow the last non-digit. Returns empty when the key is empty or
    /// all digits, so "123" gives an empty string.
    /// </summary>
    public string RemoveLastNum(string key)
    {
        string left = RemoveNumber(key);
        if (left == string.Empty)
        {
            return string.Empty;
        }
        string lastchar = left.Substring(left.Length - 1);
        // Worked example for "item12a34": the digit-free text is "itema", so lastchar is "a". Its
        // last index in the key is 6, so the method returns "item12a".
        int iindex = key.LastIndexOf(lastchar);

        return key.Substring(0, iindex + 1);
    }
}
