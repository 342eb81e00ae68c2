/*
 * Runs UIMsgReceive through login, connection-loss, session-close and in-game flows without a
 * server. Scene.Build makes a fresh GameObject tree and wires the receiver's inspector fields by
 * hand. InGame seeds the state a running game would hold. Send enqueues a message as the network
 * thread would, then steps frames. Each later flow builds a new receiver, so its panels and
 * instance flags start empty, and Report prints the panel fields left set along with the values
 * that flow checks.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Engine;
using InterMsg;
using UnityEngine;

/// <summary>
/// The Unity host's part: builds the scene that UIMsgReceive's inspector fields point to, runs frames,
/// and plays the server and the platform by putting their messages in the receiver's queue.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Returns a receiver whose inspector fields point at new children of "UI Root". The
    /// AssetLoader, the PlatformReceive and Global.mInterClient are not made here but by
    /// UIMsgReceive.Awake.
    /// </summary>
    public static UIMsgReceive Build()
    {
        Host.Clear();
        // mTarget is static, so without this the previous flow's player would still be the map
        // target when the session-check report tests it for null.
        DisplayMap.mTarget = null;
        GameObject root = new GameObject("UI Root");
        UIMsgReceive ui = root.AddComponent<UIMsgReceive>();
        ui.Login = Child(root, "Login");
        ui.Windows = Child(root, "Windows");
        ui.JiaZai = Add<UIPanel>(root, "JiaZai").gameObject;
        GameObject tasks = Child(root, "Tasks");
        ui.LeftTaskPanel = Child(tasks, "LeftTaskPanel");
        Child(tasks, "2_ShouFang_DrawCall1");
        ui.mTaskTips = Child(root, "TaskTips");
        ui.DieExp = Child(root, "DieExp");
        ui._tenLoopSound = Add<AudioSource>(root, "TenLoopSound").gameObject;
        ui._smelterTipsSound = Add<AudioSource>(root, "SmelterTipsSound").gameObject;
        ui._dengLuSound = Add<AudioSource>(root, "DengLuSound").gameObject;
        ui._Camera = Add<Camera>(root, "Camera");
        ui._UICamera = ui._Camera.gameObject.AddComponent<UICamera>();
        LoginController login = ui._LoginController = Add<LoginController>(root, "LoginController");
        login.mBg = Child(login.gameObject, "Bg");
        login.GameCon = Child(login.gameObject, "GameCon");
        login.LittleMap = Child(login.gameObject, "LittleMap");
        login.mAuthenTips = Child(login.gameObject, "AuthenTips");
        login.mAuthenTips.SetActive(false);
        login.tipsText = Add<UILabel>(login.mAuthenTips, "TipsText");
        ui._BGController = Add<BGController>(root, "BG");
        ui._GamePanelOut = Add<GamePanelOut>(root, "GamePanelOut");
        ui._GamePanelController = Add<GamePanelController>(root, "GamePanel");
        ui._DisplayGround = Add<DisplayGround>(root, "Ground");
        ui._xmlDataParse = Add<XmlDataParse>(root, "XmlDataParse");
        ui._gameMsgReceive = Add<GameMsgReceive>(root, "GameMsgReceive");
        ui._gameMsgReceive.Buff = Add<BuffPanel>(ui._GamePanelController.gameObject, "Buff");
        ui._ChatMessage = Add<ChatMessage>(root, "Chat");
        ui.littleMap = Add<LittleMap>(root, "LittleMap");
        ui.GameCameraEffect = Add<GameCameraEffect>(root, "CameraEffect");
        ui.itemTipPanel = Add<ItemTipPanel>(root, "ItemTip");
        ui.mShortcutBar = Add<ShortcutBar>(root, "ShortcutBar");
        ui.mShortcutBar.NewFunctionTip = Add<NewFunctionTip>(ui.mShortcutBar.gameObject, "NewFunctionTip");
        Add<NewFunctionNoticeController>(root, "NewFunctionNotice");
        return ui;
    }

    /// <summary>What a game in progress leaves: a moving player, map, task and chat data, an open tip and a pending map load.</summary>
    public static void InGame(UIMsgReceive ui)
    {
        // Every InGame call adds a new player object and makes it the static map target that Build
        // cleared.
        DisplayMap.mTarget = Add<DisplayPlayer>(ui.gameObject, "Player");
        DisplayMap.mTarget.mMoving = true;
        // One entry each goes into map data, static data, task data and chat items, so the reports
        // can show by their counts whether a teardown emptied them.
        DisplayMap.mMapData.Add(1);
        InterSource.StaticData.mData[1] = "item";
        ui._xmlDataParse.mTaskData.Add(1);
        ui._ChatMessage.ItemList.Add("hello");
        // The RCHD tip is both a field and an entry in TipsNum, so the session-check report starts
        // from one tip left.
        ui.RCHDtips = Child(ui.Windows, "RCHDTips");
        ui.TipsNum.Add(UIMsgReceive.RCHDTIPS);
        // Queued before any message. UIMsgReceive.Update handles the queue before its single
        // loader step, so a handler that clears MAP jobs in the first frame drops this job before
        // it prints.
        ui.mAssetLoader.AddJob(new AssetInfo("Map/Scene", TaskType.MAP, (prefab, param) => Console.WriteLine("   the pending map job loaded"), null));
    }

    /// <summary>The network side: puts a message in the queue under its lock, then runs frames until it is handled and loaded.</summary>
    public static void Send(UIMsgReceive ui, int msgType, object param = null)
    {
        // UIMsgReceive.Update drains the same queue under this lock, so enqueuing without it could
        // race a frame that is reading the queue.
        lock (ui.queue)
        {
            ui.queue.Enqueue(new InterSource.Msgparam { msgType = msgType, param = param });
        }
        // AssetLoader.Update loads at most one job per frame, so several frames are run to let a
        // handler's panel load behind any job already queued.
        Frames(4);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Host.RunFrame();
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    static T Add<T>(GameObject parent, string name) where T : Component, new()
    {
        return Child(parent, name).AddComponent<T>();
    }
}

static class Program
{
    static void Main()
    {
        Console.WriteLine("== login flow: loading, create character, select server, game instructions, new-player tips");
        UIMsgReceive ui = Scene.Build();
        // UI_GAMESCENE_GO queues the loading prefab directly instead of through OpenPanel, so it
        // leaves UIPanelState as it was.
        Scene.Send(ui, (int)Msghead.MessageType.UI_GAMESCENE_GO);
        Scene.Send(ui, UIMsgReceive.CREATECHAR);
        Report(ui, "login music playing " + ui._dengLuSound.GetComponent<AudioSource>().isPlaying + ", loading bar depth " + ui.loadingPanel.GetComponent<UIPanel>().depth);
        Scene.Send(ui, UIMsgReceive.SELECTSERV);
        Scene.Send(ui, UIMsgReceive.GAMEINST);
        Scene.Send(ui, UIMsgReceive.NEWPLAYERTIPS);
        // OpenPanel sets UIPanelState to each type it opens, so the last one set here is
        // NEWPLAYERTIPS, 7.
        Report(ui, "UIPanelState " + ui.UIPanelState);

        Console.WriteLine("== network lost at login, twice");
        Scene.Send(ui, (int)Msghead.MessageType.NETWORK_LOST);
        // The tip is captured between the two NETWORK_LOST messages so the comparison shows
        // whether the second one kept the same panel object.
        GameObject tip = ui.noNetworkTipsPanel;
        Scene.Send(ui, (int)Msghead.MessageType.NETWORK_LOST);
        Report(ui, "one tip " + (tip == ui.noNetworkTipsPanel) + ", mBgState " + ui.mBgState);

        Console.WriteLine("== session closed by the platform");
        Scene.Send(ui, (int)Msghead.MessageType.SESSION_CLOSED, "Your account signed in elsewhere");
        // SessionClosed runs as a coroutine started from uiToui, so it may need more frames than
        // Send's four before the login tip is read.
        Scene.Frames(5);
        Console.WriteLine("   login tip shown " + ui._LoginController.mAuthenTips.activeSelf + ": " + ui._LoginController.tipsText.text);

        Console.WriteLine("== loading bar, depth rules, activity numbers, mount data, string helpers");
        ui.ShowLoadingBar(2, 5);
        UIPanel bar = ui.loadController.GetComponent<UIPanel>();
        Console.WriteLine("   loading bar depth " + bar.depth + ", render queue " + bar.renderQueue + " " + bar.startingRenderQueue + ", process " + ui.loadController.mLoadType);
        // teaminvitePanel gets a UIPanel first so its sorting layer can be read after SetDepth.
        // The 3 lies inside the 0–8 depth range that the type constants' comment gives.
        ui.teaminvitePanel = new GameObject("TeamInvite");
        ui.teaminvitePanel.AddComponent<UIPanel>();
        ui.attributePanel = new GameObject("Attribute");
        ui.SetDepth(ui.teaminvitePanel, 3);
        Console.WriteLine("   team invite over the attribute panel: sorting layer " + ui.teaminvitePanel.GetComponent<UIPanel>().sortingLayerName);
        // Window 7 is put in both dictionaries, so the sum of their counts is 0 only if
        // ActivityNumHangder removed it from each.
        ui.mDisposeFlag[7] = true;
        ui.mActivityNum[7] = 2;
        ui.ActivityNumHangder(7);
        Console.WriteLine("   window 7 left both maps " + (ui.mDisposeFlag.Count + ui.mActivityNum.Count == 0) + ", little map refreshed " + ui.littleMap.mActivityRefreshCount);
        Global.mInterClient.mMainCharacter.mJob = 101;
        ui.GetMountData();
        List<int> ids = Global.mInterClient.mMountDesp;
        Console.WriteLine("   " + ids.Count + " mount requests, " + ids[0] + " to " + ids[ids.Count - 1]);
        Console.WriteLine("   abc12: " + ui.RemoveNumber("abc12") + " " + ui.RemoveNotNumber("abc12") + " " + ui.RemoveLastNum("a1b2"));

        Console.WriteLine("== in game: revival, kaifu, recharge activity, offline, mount, rebirth messenger");
        ui = Scene.Build();
        Scene.InGame(ui);
        // Set before REVIVAL, and the report reads the killer back from the revival panel's
        // RevivalController.
        ui.WhoKillMe = "Dark Knight";
        Scene.Send(ui, UIMsgReceive.REVIVAL);
        // Each message carries a different param type: an int for KAIFU, object-keyed dictionaries
        // for RECHARGEACTIVITY and OFFLINE, a string for MOUNT, and the XmlDataParse component for
        // ZHUANSHENGSHIZHE. OpenPanel hands each one unchanged to its load callback.
        Scene.Send(ui, UIMsgReceive.KAIFU, 3);
        Scene.Send(ui, UIMsgReceive.RECHARGEACTIVITY, new Dictionary<object, object> { { "talkid", 5 }, { "msg", "double gold" } });
        Scene.Send(ui, UIMsgReceive.OFFLINE, new Dictionary<object, object> { { "msg", "8 hours offline" } });
        Scene.Send(ui, UIMsgReceive.MOUNT, "mount 2");
        Scene.Send(ui, UIMsgReceive.ZHUANSHENGSHIZHE, ui._xmlDataParse);
        Report(ui, "camera mask " + ui._Camera.cullingMask + ", killer " + ui.RevivalPanel.GetComponent<RevivalController>().mKiller
            + ", kaifu from " + ui.kaifuController.mFromID + ", recharge " + ui.rechargeActivity.mMsg + ", offline " + ui.offline.mMsg
            + ", mount " + ui.mount.mData + ", requests " + string.Join(" ", Global.mInterClient.mIconTalks));

        Console.WriteLine("== session check that holds: reconnect");
        ui = Scene.Build();
        Scene.InGame(ui);
        Scene.Send(ui, (int)Msghead.MessageType.SESSION_CHECK);
        Report(ui, "player destroyed " + (DisplayMap.mTarget == null) + ", mBackState " + ui.mBackState + ", tips left " + ui.TipsNum.Count);

        Console.WriteLine("== back to character select");
        ui = Scene.Build();
        Scene.InGame(ui);
        Scene.Send(ui, (int)Msghead.MessageType.BACK_SELECT_CHAR);
        Report(ui, "mBackState " + ui.mBackState + ", login controller entered game " + ui._LoginController.mEnterGame);

        Console.WriteLine("== back to login: the platform answers that the session is gone");
        ui = Scene.Build();
        Scene.InGame(ui);
        // Turning mSessionValid off before the same SESSION_CHECK is the only difference from the
        // reconnect flow above.
        ui.m_Recieve.mSessionValid = false;
        Scene.Send(ui, (int)Msghead.MessageType.SESSION_CHECK);
        Report(ui, "account switch asked " + ui.m_Recieve.mSwitchAccountAsked + ", static background " + ui._LoginController.mShowStaticBG
            + ", map data " + DisplayMap.mMapData.Count + ", static data " + InterSource.StaticData.mData.Count);
    }

    /// <summary>Prints the panels that stand (hidden ones marked) and what the flow left.</summary>
    static void Report(UIMsgReceive ui, string state)
    {
        List<string> panels = new List<string>();
        foreach (FieldInfo field in typeof(UIMsgReceive).GetFields())
        {
            // GetFields returns public fields only, and "as GameObject" gives null for other field
            // types. The != null test uses UnityEngine.Object's operator, so a destroyed panel
            // still held in a field is left out. LeftTaskPanel is skipped because Build sets it
            // rather than a message opening it.
            GameObject panel = field.GetValue(ui) as GameObject;
            if (field.Name.EndsWith("Panel") && panel != null && panel != ui.LeftTaskPanel)
                panels.Add(field.Name + (panel.activeSelf ? "" : " (hidden)"));
        }
        Console.WriteLine("   panels: " + string.Join(", ", panels));
        Console.WriteLine("   " + state);
    }
}
