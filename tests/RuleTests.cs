/*
 * Checks the edge rules behind the UI handler's jobs: panels that need a param refuse to open
 * without one, reconnect and network tips are not repeated, and the session answer picks between
 * login and reconnect. It also checks how popups take their depth and sorting layer, and which
 * asset jobs a teardown drops. The rest covers empty and unknown input to the text and activity
 * helpers and the description ids asked for mount data. Each case builds its own scene with
 * Scene.Build.
 */
using System.Collections.Generic;
using Engine;
using InterMsg;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// Builds a message with only its type set, so the handler receiving it sees no param.
    /// </summary>
    static InterSource.Msgparam Msg(int type)
    {
        return new InterSource.Msgparam { msgType = type };
    }

    [Fact]
    public void LoadersKeepTheirGuards()
    {
        UIMsgReceive ui = Scene.Build();
        // GAMEINST and NEWPLAYERTIPS with no param open nothing, while SELECTSERV opens its panel
        // anyway.
        ui.uiToui(Msg(UIMsgReceive.GAMEINST));
        ui.uiToui(Msg(UIMsgReceive.NEWPLAYERTIPS));
        ui.uiToui(Msg(UIMsgReceive.SELECTSERV));
        // Sent with no param, the recharge and offline panels must stay closed as well.
        Scene.Send(ui, UIMsgReceive.RECHARGEACTIVITY);
        Scene.Send(ui, UIMsgReceive.OFFLINE);
        Assert.True(ui.GameInstPanel == null && ui.newPlayerTipsPanel == null);
        Assert.True(ui.selectServerPanel != null);
        Assert.True(ui.rechargeActivityPanel == null && ui.offLinePanel == null);
    }

    [Fact]
    public void ReconnectAndNetworkTipsRunOnce()
    {
        UIMsgReceive ui = Scene.Build();
        ui.IsBackToLogin(true);
        Scene.Frames(3);
        GameObject tip = ui.connectAgainTipsPanel;
        // These flags are changed between the two reconnects, and the asserts below expect the
        // second reconnect to leave them as set.
        ui._LoginController.mCheckNet = true;
        DisplayMap.mIsAutoLogin = false;
        ui.IsBackToLogin(true);
        Scene.Frames(3);
        // This is the same object as after the first reconnect, so no second tips panel was made.
        Assert.True(tip == ui.connectAgainTipsPanel);
        Assert.True(ui._LoginController.mCheckNet);
        Assert.False(DisplayMap.mIsAutoLogin);

        // In a second scene, now in game, a network loss is expected to open no tip and to keep
        // the player.
        ui = Scene.Build();
        Scene.InGame(ui);
        Scene.Send(ui, (int)Msghead.MessageType.NETWORK_LOST);
        Assert.True(ui.noNetworkTipsPanel == null && DisplayMap.mTarget != null);
    }

    [Fact]
    public void ASessionThatDoesNotHoldGoesBackToLogin()
    {
        UIMsgReceive ui = Scene.Build();
        // The platform stub answers the session check with this value, so false drives the
        // handler's not-holding path.
        ui.m_Recieve.mSessionValid = false;
        Scene.Send(ui, (int)Msghead.MessageType.SESSION_CHECK);
        Assert.True(ui.m_Recieve.mSwitchAccountAsked);
        Assert.True(ui.connectAgainTipsPanel == null && ui.loadingPanel != null);
        Assert.Equal(UIMsgReceive.BackStateFromGame.BACK_STATE_LOGIN, ui.mBackState);
    }

    /// <summary>
    /// Each row gives whether the popup is a plain panel rather than the team request panel, the
    /// guild tip type if one is open, whether the mount panel is open, and the expected depth and
    /// sorting layer. For instance the team request popup with the mount panel open and no guild
    /// tip gets "Layer 2" at depth 3, while a None guild tip turns depth 3 into 8.
    /// </summary>
    [Theory]
    [InlineData(false, null, false, 3, "")]
    [InlineData(false, null, true, 3, "Layer 2")]
    [InlineData(true, null, true, 3, "")]
    [InlineData(false, GuildTips.GuildType.LeaveFB, false, 3, "")]
    [InlineData(false, GuildTips.GuildType.LeaveFB, true, 3, "Layer 2")]
    [InlineData(false, GuildTips.GuildType.None, true, 8, "")]
    public void PopupsFollowTheGuildTipAndTheOpenPanels(bool plainPanel, GuildTips.GuildType? guild, bool mountOpen, int depth, string layer)
    {
        UIMsgReceive ui = Scene.Build();
        GameObject popup = new GameObject("Popup");
        UIPanel panel = popup.AddComponent<UIPanel>();
        if (!plainPanel)
            ui.teamreqPanel = popup;
        if (guild != null)
        {
            ui.guildTipsPanel = new GameObject("GuildTips");
            ui.guildTipsPanel.AddComponent<GuildTips>().mType = guild.Value;
        }
        if (mountOpen)
            ui.MountPanel = new GameObject("Mount");
        ui.SetDepth(popup, 3, 1);
        Assert.Equal(depth, panel.depth);
        Assert.Equal(layer, panel.sortingLayerName);
        // A fixed queue is expected in every row except the one whose depth became 8.
        Assert.Equal(depth == 8 ? UIPanel.RenderQueue.Automatic : UIPanel.RenderQueue.StartAt, panel.renderQueue);
    }

    /// <summary>
    /// sessionHolds false leads back to login, true leads to a reconnect, and null sends
    /// BACK_SELECT_CHAR instead. Every path must close GameInst and clear TipsNum, but only the
    /// login path is expected to destroy the TS tip.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    [InlineData(null)]
    public void TeardownsCloseTheListedTipsAndDropOnlyMapJobs(bool? sessionHolds)
    {
        UIMsgReceive ui = Scene.Build();
        Scene.InGame(ui);
        GameObject inst = ui.GameInstPanel = new GameObject("GameInst");
        GameObject ts = new GameObject("TS");
        ui.mTSTIPSList.Add(ts);
        ui.TipsNum.Add(UIMsgReceive.GAMEINST);
        ui.TipsNum.Add(UIMsgReceive.TSTIPS);
        bool mapLoaded = false, uiLoaded = false;
        // One MAP job and one UI job are queued, and after the teardown only the UI job's callback
        // may have run.
        ui.mAssetLoader.AddJob(new AssetInfo("Map/Scene", TaskType.MAP, (prefab, param) => mapLoaded = true, null));
        ui.mAssetLoader.AddJob(new AssetInfo("UI/Mount", TaskType.UI, (prefab, param) => uiLoaded = true, null));
        if (sessionHolds == null)
            Scene.Send(ui, (int)Msghead.MessageType.BACK_SELECT_CHAR);
        else
            ui.IsBackToLogin(sessionHolds.Value);
        // Four frames give the loader and any delayed teardown time to run.
        Scene.Frames(4);
        Assert.True(inst == null && ui.GameInstPanel == null);
        Assert.Empty(ui.TipsNum);
        Assert.Equal(sessionHolds == false, ts == null);
        Assert.False(mapLoaded);
        Assert.True(uiLoaded);
    }

    [Fact]
    public void SessionClosedWithAnEmptyTextLeavesTheTipHidden()
    {
        UIMsgReceive ui = Scene.Build();
        Scene.Send(ui, (int)Msghead.MessageType.SESSION_CLOSED, "");
        Scene.Frames(5);
        // Even after five frames, an empty text keeps the authentication tip hidden.
        Assert.False(ui._LoginController.mAuthenTips.activeSelf);
    }

    [Fact]
    public void ActivityNumHangderIgnoresUnknownIdsAndAMissingMap()
    {
        UIMsgReceive ui = Scene.Build();
        ui.mActivityNum[8] = 1;
        // A null dispose map and an id with no count must not throw, and the other count stays
        // while the map still refreshes once.
        ui.mDisposeFlag = null;
        ui.ActivityNumHangder(7);
        Assert.Equal(1, ui.mActivityNum[8]);
        Assert.Equal(1, ui.littleMap.mActivityRefreshCount);
    }

    /// <summary>
    /// For job 100 the list starts 10101001, 10102001, 10103001, then 20101001, and its eighteenth
    /// id, at index 17, is 60103001. Jobs 101 and 102 change the third digit of each id to 2 and 3.
    /// </summary>
    [Theory]
    [InlineData(100, 10101001, 60103001)]
    [InlineData(101, 10201001, 60203001)]
    [InlineData(102, 10301001, 60303001)]
    public void GetMountDataAsksEighteenDescriptionsForTheJob(int job, int first, int last)
    {
        UIMsgReceive ui = Scene.Build();
        Global.mInterClient.mMainCharacter.mJob = job;
        ui.GetMountData();
        List<int> ids = Global.mInterClient.mMountDesp;
        Assert.Equal(18, ids.Count);
        Assert.Equal(new[] { first, first + 1000, first + 2000, first + 10000000 }, ids.GetRange(0, 4));
        Assert.Equal(last, ids[17]);
    }

    [Fact]
    public void RemoveLastNumEdges()
    {
        UIMsgReceive ui = Scene.Build();
        // A string of only digits, and an empty string, both give an empty string, and from "a1b2"
        // only the final 2 goes, since a digit before a letter stays.
        Assert.Equal(string.Empty, ui.RemoveLastNum("123"));
        Assert.Equal(string.Empty, ui.RemoveLastNum(string.Empty));
        Assert.Equal("a1b", ui.RemoveLastNum("a1b2"));
    }
}
