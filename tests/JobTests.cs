/*
 * Drives the game's UI message handler, UIMsgReceive, through each of its jobs and checks the
 * scene it leaves behind. Each test gets a fresh handler from Scene.Build and may put it in game
 * with Scene.InGame. It then feeds the handler messages through Scene.Send or direct calls, and
 * lets later work finish with Scene.Frames before asserting. Destroyed objects are checked with ==
 * null, which the engine's equality makes true for a destroyed object even while a test still
 * holds a reference to it.
 */
using System.Collections.Generic;
using InterMsg;
using UnityEngine;
using Xunit;

// The game keeps static state: every test runs alone, each from a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of JOBS.md, each started the way the game starts it.</summary>
public class JobTests
{
    /// <summary>
    /// The message type enum is turned into an int once, so it can be passed wherever the tests
    /// pass the handler's int message constants.
    /// </summary>
    const int GAMESCENE_GO = (int)Msghead.MessageType.UI_GAMESCENE_GO;

    [Fact]
    public void BackToLoginTearsDownTheGameAndAsksForAnAccountSwitch()
    {
        UIMsgReceive ui = Scene.Build();
        Scene.InGame(ui);
        // The player is taken before the teardown so that it can still be inspected after
        // DisplayMap.mTarget has been cleared.
        DisplayPlayer player = DisplayMap.mTarget;
        // Passing false says the session no longer holds, which the tests expect to lead back to
        // login with an account switch rather than to a reconnect.
        ui.IsBackToLogin(false);
        Scene.Frames(3);
        Assert.False(player.mMoving);
        // mEnded is read from the destroyed player: the engine's == reports a destroyed object as
        // null, yet its fields keep their last values, so both parts can be true.
        Assert.True(player.mEnded && player == null);
        Assert.True(ui.RCHDtips == null);
        Assert.Empty(ui.TipsNum);
        Assert.Empty(DisplayMap.mMapData);
        Assert.Empty(ui._xmlDataParse.mTaskData);
        Assert.Empty(ui._ChatMessage.ItemList);
        Assert.Empty(InterSource.StaticData.mData);
        // The login background must be both active and flagged to show its static image.
        Assert.True(ui._LoginController.mBg.activeSelf && ui._LoginController.mShowStaticBG);
        Assert.True(ui.m_Recieve.mSwitchAccountAsked);
        // The teardown runs its clear routine more than once; its three handlers are held once.
        System.Delegate clearData = (System.Delegate)typeof(UIMsgReceive).GetField("_ClearData",
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ui);
        // GetInvocationList gives one entry per subscription, so a handler added on each pass of
        // the clear routine would push the count above three.
        Assert.Equal(3, clearData.GetInvocationList().Length);
    }

    [Fact]
    public void ReconnectOpensLoadingThenTheReconnectTips()
    {
        UIMsgReceive ui = Scene.Build();
        Scene.InGame(ui);
        // True says the session holds, so the handler is expected to reconnect: loading hides and
        // the reconnect tips panel opens.
        ui.IsBackToLogin(true);
        Scene.Frames(3);
        Assert.True(DisplayMap.mTarget == null);
        Assert.Empty(DisplayMap.mMapData);
        Assert.False(ui.loadingPanel.activeSelf);
        // An exact name rules out the "(Clone)" suffix that Object.Instantiate adds, so the
        // panel's name is expected to be set after it is created.
        Assert.Equal("ConnectAgain", ui.connectAgainTipsPanel.name);
        LoadingPanel tips = ui.connectAgainTipsPanel.GetComponent<LoadingPanel>();
        Assert.Equal(LoadingPanel.MyType.ConnectAgainTips, tips.mType);
        Assert.True(tips.mLoading);
        Assert.Equal(UIMsgReceive.BackStateFromGame.BACK_STATE_CONNECTAGAIN, ui.mBackState);
    }

    [Fact]
    public void BackToSelectCharCleansThroughTheLoadingPanel()
    {
        UIMsgReceive ui = Scene.Build();
        Scene.InGame(ui);
        Scene.Send(ui, (int)Msghead.MessageType.BACK_SELECT_CHAR);
        Assert.True(ui.loadingPanel != null);
        Assert.Equal(UIMsgReceive.BackStateFromGame.BACK_STATE_SELECTCHAR, ui.mBackState);
        Assert.True(DisplayMap.mTarget == null);
        Assert.Empty(DisplayMap.mMapData);
        Assert.True(ui._LoginController.mEnterGame);
    }

    [Fact]
    public void NetworkLostShowsOneTipAndClosesTheLoginFlow()
    {
        UIMsgReceive ui = Scene.Build();
        // The game scene and character creation are opened first, so the network loss has a
        // login-flow panel to close.
        Scene.Send(ui, GAMESCENE_GO);
        Scene.Send(ui, UIMsgReceive.CREATECHAR);
        Scene.Send(ui, (int)Msghead.MessageType.NETWORK_LOST);
        GameObject tip = ui.noNetworkTipsPanel;
        Assert.True(tip != null && ui.createCharacterPanel == null);
        Assert.False(ui.loadingPanel.activeSelf);
        Assert.Equal(UIMsgReceive.BgState.STATE_NONETWORKTIPS, ui.mBgState);
        Scene.Send(ui, (int)Msghead.MessageType.NETWORK_LOST);
        // tip still holds the first panel, so equality here shows the second loss reused it
        // instead of making another.
        Assert.True(tip == ui.noNetworkTipsPanel);
    }

    [Fact]
    public void SessionCheckThatHoldsReconnects()
    {
        UIMsgReceive ui = Scene.Build();
        Scene.Send(ui, (int)Msghead.MessageType.SESSION_CHECK);
        Assert.True(ui._LoginController.mShowStaticBG);
        Assert.True(ui.connectAgainTipsPanel != null);
        Assert.False(ui.m_Recieve.mSwitchAccountAsked);
    }

    [Fact]
    public void SessionClosedShowsItsTextAfterATenthOfASecond()
    {
        UIMsgReceive ui = Scene.Build();
        Scene.Send(ui, (int)Msghead.MessageType.SESSION_CLOSED, "signed in elsewhere");
        // Right after the message the tip is still hidden; it is expected only once frames have
        // advanced the clock.
        Assert.False(ui._LoginController.mAuthenTips.activeSelf);
        Scene.Frames(3);
        Assert.True(ui._LoginController.mAuthenTips.activeSelf);
        Assert.Equal("signed in elsewhere", ui._LoginController.tipsText.text);
    }

    [Fact]
    public void LoginFlowPanelsOpenOnTheirMessage()
    {
        UIMsgReceive ui = Scene.Build();
        // The chained assignment keeps a local reference, so the old select-server panel can still
        // be checked after the handler acts on it.
        GameObject server = ui.selectServerPanel = new GameObject("SelectServer");
        Scene.Send(ui, GAMESCENE_GO);
        Scene.Send(ui, UIMsgReceive.CREATECHAR);
        // server == null holds once that panel is destroyed, even though the local still refers to
        // it.
        Assert.True(ui.createCharacterPanel != null && server == null);
        Assert.True(ui.loadController.Hide && ui.loadController.mLoading);
        Assert.Equal(UIMsgReceive.DEPOT, ui.loadingPanel.GetComponent<UIPanel>().depth);
        Assert.True(ui._dengLuSound.GetComponent<AudioSource>().isPlaying);
        Scene.Send(ui, UIMsgReceive.SELECTSERV);
        Scene.Send(ui, UIMsgReceive.GAMEINST);
        Scene.Send(ui, UIMsgReceive.NEWPLAYERTIPS);
        Assert.True(ui.selectServerPanel != null && ui.GameInstPanel != null && ui.newPlayerTipsPanel != null);
        Assert.False(ui.JiaZai.activeSelf);
    }

    [Fact]
    public void InGamePanelsOpenWithTheirParam()
    {
        UIMsgReceive ui = Scene.Build();
        // The killer's name is set before REVIVAL so the revival panel can take it up when it
        // opens.
        ui.WhoKillMe = "Dark Knight";
        Scene.Send(ui, UIMsgReceive.REVIVAL);
        Scene.Send(ui, UIMsgReceive.KAIFU, 3);
        // The recharge and offline params are dictionaries keyed by "talkid" and "msg", and the
        // asserts below expect those values to reach the panels.
        Scene.Send(ui, UIMsgReceive.RECHARGEACTIVITY, new Dictionary<object, object> { { "talkid", 5 }, { "msg", "gold" } });
        Scene.Send(ui, UIMsgReceive.OFFLINE, new Dictionary<object, object> { { "msg", "8 hours" } });
        Scene.Send(ui, UIMsgReceive.MOUNT, "mount 2");
        Scene.Send(ui, UIMsgReceive.ZHUANSHENGSHIZHE, ui._xmlDataParse);
        Assert.Equal(4096, ui._Camera.cullingMask);
        Assert.Equal(UIMsgReceive.CHAT, ui.RevivalPanel.layer);
        Assert.Equal("Dark Knight", ui.RevivalPanel.GetComponent<RevivalController>().mKiller);
        Assert.Equal(3, ui.kaifuController.mFromID);
        Assert.Equal(5, ui.rechargeActivity.mTalkId);
        Assert.Equal("gold", ui.rechargeActivity.mMsg);
        Assert.Equal("8 hours", ui.offline.mMsg);
        Assert.Equal("mount 2", ui.mount.mData);
        // Opening the mount panel is expected to send exactly one icon talk.
        Assert.Equal(new[] { "MountSystem||200" }, Global.mInterClient.mIconTalks);
        // Assert.Same checks identity: the panel must keep the very XmlDataParse passed as the
        // param.
        Assert.Same(ui._xmlDataParse, ui.ZhuanshengPanel.GetComponent<Zhuanshengshizhe>().mData);
    }

    [Fact]
    public void ShowLoadingBarSetsADepthWithAFixedQueue()
    {
        UIMsgReceive ui = Scene.Build();
        Scene.Send(ui, GAMESCENE_GO);
        ui.ShowLoadingBar(2, 5);
        UIPanel bar = ui.loadingPanel.GetComponent<UIPanel>();
        Assert.Equal(5, bar.depth);
        Assert.Equal(UIPanel.RenderQueue.StartAt, bar.renderQueue);
        // The starting queue is DefaultRQ plus the depth, here DefaultRQ + 5.
        Assert.Equal(UIMsgReceive.DefaultRQ + 5, bar.startingRenderQueue);
        // The first argument is expected to end up as the loading controller's load type.
        Assert.Equal(2, ui.loadController.mLoadType);
    }

    [Fact]
    public void SetDepthSetsDepthAndQueue()
    {
        UIMsgReceive ui = Scene.Build();
        UIPanel panel = new GameObject("Panel").AddComponent<UIPanel>();
        // With a third argument of 1 the panel gets depth 4 and a fixed queue starting at
        // DefaultRQ + 4.
        ui.SetDepth(panel.gameObject, 4, 1);
        Assert.Equal(4, panel.depth);
        Assert.Equal(UIMsgReceive.DefaultRQ + 4, panel.startingRenderQueue);
        // Called again without the third argument, the panel goes back to an automatic queue.
        ui.SetDepth(panel.gameObject, 3);
        Assert.Equal(UIPanel.RenderQueue.Automatic, panel.renderQueue);
    }

    [Fact]
    public void ActivityNumHangderDropsTheWindowAndRefreshes()
    {
        UIMsgReceive ui = Scene.Build();
        // Id 7 has both a dispose flag and a count, while id 8 has only a count, which must
        // survive the call.
        ui.mDisposeFlag[7] = true;
        ui.mActivityNum[7] = 2;
        ui.mActivityNum[8] = 1;
        ui.ActivityNumHangder(7);
        // The flag map held only id 7, so an empty map shows that entry was removed.
        Assert.Empty(ui.mDisposeFlag);
        Assert.Equal(new[] { 8 }, ui.mActivityNum.Keys);
        // The little map is expected to refresh once for the call.
        Assert.Equal(1, ui.littleMap.mActivityRefreshCount);
    }

    [Fact]
    public void StringHelpers()
    {
        UIMsgReceive ui = Scene.Build();
        // Removing digits from "a1b2c3" leaves "abc", keeping only digits leaves "123", and only
        // the trailing run of digits is cut from "abc12".
        Assert.Equal("abc", ui.RemoveNumber("a1b2c3"));
        Assert.Equal("123", ui.RemoveNotNumber("a1b2c3"));
        Assert.Equal("abc", ui.RemoveLastNum("abc12"));
    }
}
