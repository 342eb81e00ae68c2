/*
 * Turns UI messages that the network thread puts in a locked queue into panel loads and teardowns.
 * Each frame, Update drains the whole queue under the lock through uiToui, then lets the
 * AssetLoader load at most one job. OpenPanel records the type in UIPanelState and queues the
 * prefab with its callback. ClosePanel empties the panel field, and for some types its open flag,
 * before destroying or hiding the object. Awake must run before any message arrives, since it
 * creates the loader, the delegates feeding it, the platform receiver and the shared InterClient.
 */
using System.Collections.Generic;
using Engine;
using Engine.Utility;
using InterMsg;
using UnityEngine;

public partial class UIMsgReceive : MonoBehaviour
{
    //界面类型，作为深度传入SetDepth的取值范围0-8
    public const int CREATECHAR = (int)Msghead.MessageType.CREATE_CHAR;
    /// <summary>
    /// These constants are case labels in uiToui or ClosePanel, so values that share a switch must
    /// differ from each other and from the Msghead values handled there. Four of them take their
    /// numbers from Msghead.
    /// </summary>
    public const int NPCMAPPANEL = 2;
    public const int GAMEINST = 3;
    public const int KFYL = 4;
    public const int DEPOT = 6;
    public const int NEWPLAYERTIPS = 7;
    public const int SET = 8;
    public const int SELECTCHAR = (int)Msghead.MessageType.SELECT_CHAR;
    public const int CONNECTAGAINTIPS = (int)Msghead.MessageType.CONNECT_AGAIN_TIPS;
    public const int NONETWORKTIPS = (int)Msghead.MessageType.NO_NETWORKTIPS;
    public const int CHAT = 12;
    public const int LOGINPANEL = 13;
    public const int REGISTER = 14;
    public const int SELECTSERV = 15;
    public const int KAIFU = 16;
    public const int OFFLINE = 17;
    public const int MOUNT = 18;
    public const int ZHUANSHENGSHIZHE = 19;
    public const int TSTIPS = 20;
    public const int RCHDTIPS = 21;
    public const int GETSPIRITTIPS = 22;
    public const int SPIRITTIPS = 23;
    public const int REVIVAL = 24;
    public const int RECHARGEACTIVITY = 25;
    public const int DefaultRQ = 3000;

    //场景中的对象
    public GameObject Login;
    public GameObject Windows;
    public GameObject JiaZai;
    public GameObject LeftTaskPanel;
    public GameObject mTaskTips;
    public GameObject DieExp;
    /// <summary>
    /// Stored as GameObjects, with the AudioSource fetched on each use as PlayDengLuSound does, so
    /// each object must carry one.
    /// </summary>
    public GameObject _tenLoopSound;
    public GameObject _smelterTipsSound;
    public GameObject _dengLuSound;
    public Camera _Camera;
    public UICamera _UICamera;
    public LoginController _LoginController;
    public BGController _BGController;
    public GamePanelOut _GamePanelOut;
    public GamePanelController _GamePanelController;
    public DisplayGround _DisplayGround;
    public XmlDataParse _xmlDataParse;
    public GameMsgReceive _gameMsgReceive;
    public ChatMessage _ChatMessage;
    public LittleMap littleMap;
    public GameCameraEffect GameCameraEffect;
    public ItemTipPanel itemTipPanel;
    public ShortcutBar mShortcutBar;
    public PubGuideTip mPubGuideTip;
    public NewFunctionTipsSpecial mNewFunctionTipsSpecial;

    //界面
    public GameObject bgPanel;
    /// <summary>
    /// ClosePanel sets the matching field to null before destroying or hiding the object. A hidden
    /// panel can then no longer be reached through its field, and a later ClosePanel of that type
    /// does nothing.
    /// </summary>
    public GameObject loginPanel;
    public GameObject registerPanel;
    public GameObject selectServerPanel;
    public GameObject selectCharacterPanel;
    public GameObject createCharacterPanel;
    public GameObject loadingPanel;
    public GameObject noNetworkTipsPanel;
    public GameObject connectAgainTipsPanel;
    public GameObject GameInstPanel;
    public GameObject newPlayerTipsPanel;
    public GameObject RevivalPanel;
    public GameObject kaifuPanel;
    public GameObject rechargeActivityPanel;
    public GameObject offLinePanel;
    public GameObject MountPanel;
    public GameObject ZhuanshengPanel;
    public GameObject fuliPanel;
    public GameObject fbcounttimePanel;
    public GameObject pkcounttimePanel;
    public GameObject zyzPanel;
    public GameObject teaminvitePanel;
    public GameObject teamreqPanel;
    public GameObject smelterTipsPanel;
    public GameObject RCHDtips;
    public GameObject getSpiritTipsPanel;
    public GameObject spiritTipsPanel;
    public GameObject guildTipsPanel;
    public GameObject vipalertPanel;
    public GameObject changItemTipsPanel;
    public GameObject activateTipsPanel;
    public GameObject taskTipsPanel;
    public GameObject FCM;
    public GameObject attributePanel;
    public GameObject wingPanel;
    public GameObject PlayerPropertyPanel;

    public LoadingPanel loadController;
    public KaifuActivityPanel kaifuController;
    public RechargeActivity rechargeActivity;
    public Offline offline;
    public Mount mount;

    //状态
    public int UIPanelState;
    public int mBackState;
    public int mBgState;
    public bool mIsGameBack;
    public bool mDelayDialog;
    public bool IsDie;
    public string WhoKillMe = string.Empty;
    /// <summary>
    /// Each of these five flags is set in uiToui before its prefab is queued, so it reads true
    /// while the load is still pending, and ClosePanel clears it. ClosePanel also clears
    /// RCHDtipsFlag.
    /// </summary>
    public bool KaifuPanelFlag;
    public bool rechargeActivityFlag;
    public bool offLineFlag;
    public bool MountFlag;
    public bool ZhuanShengShiZheFlag;
    public bool RCHDtipsFlag;
    public bool fuliFlag;
    public bool fbcountopenFlag;
    public bool pkcountopenFlag;
    public bool zyzopenFlag;
    public bool TeamInviteopenFlag;
    public bool TeamReqopenFlag;
    public bool AutoHGHYTask;
    public bool RecPKHDTS = true;
    public int Liveaddpoint;
    public int mEmailNum;
    public int mServerNowTime;
    public int RCHDCount;
    public int OldRCHDCount;
    public int ShowJiHuo;
    public int ShowVIP;

    public List<int> TipsNum = new List<int>();
    public List<GameObject> mTSTIPSList = new List<GameObject>();
    public Dictionary<int, bool> mDisposeFlag = new Dictionary<int, bool>();
    public Dictionary<int, int> mActivityNum = new Dictionary<int, int>();
    //网络线程放入的消息，需加锁
    public Queue<InterSource.Msgparam> queue = new Queue<InterSource.Msgparam>();

    public AssetLoader mAssetLoader;
    public PlatformReceive m_Recieve;
    /// <summary>
    /// Bound in Awake to this receiver's own AssetLoader, so jobs queued through them reach the
    /// loader that Update drives.
    /// </summary>
    private AddJob _addJob;
    private ClearJob _clearJob;
    private ClearDataEventHandler _ClearData;

    /// <summary>
    /// The loader is created before the delegates that bind to its methods, and each receiver gets
    /// a new PlatformReceive built with itself.
    /// </summary>
    void Awake()
    {
        mAssetLoader = new AssetLoader();
        _addJob = mAssetLoader.AddJob;
        _clearJob = mAssetLoader.ClearJob;
        m_Recieve = new PlatformReceive(this);
        // Every receiver's Awake replaces the shared client, so requests recorded by an earlier
        // receiver's client no longer show through Global.mInterClient.
        Global.mInterClient = new InterClient();
    }

    void Update()
    {
        // The lock is held while handlers run, so the network thread waits until the whole batch
        // is handled. A handler that enqueues from this thread still gets the lock, since C# locks
        // are reentrant, and the while loop picks up its message in the same frame.
        lock (queue)
        {
            while (queue.Count > 0)
            {
                uiToui(queue.Dequeue());
            }
        }
        // Runs after the drain, so a job queued by a handler this frame can load now if it is
        // first in line.
        mAssetLoader.Update();
    }

    /// <summary>
    /// Message types with no case are dropped without effect.
    /// </summary>
    public void uiToui(InterSource.Msgparam msg)
    {
        switch (msg.msgType)
        {
            case CREATECHAR:
                OpenPanel(CREATECHAR, "UI/CreateChar", loadCreatChar, msg.param);
                break;
            case SELECTSERV:
                OpenPanel(SELECTSERV, "UI/SelectServer", loadSelectServ, msg.param);
                break;
            case NONETWORKTIPS:
                OpenPanel(NONETWORKTIPS, "UI/NoNetworkTips", loadNoNetworkTips, msg.param);
                break;
            // Both the tip type (10) and CONNECTAGAIN (6658) open the same panel, and both record
            // CONNECTAGAINTIPS as the state.
            case CONNECTAGAINTIPS:
            case (int)Msghead.MessageType.CONNECTAGAIN:
                OpenPanel(CONNECTAGAINTIPS, "UI/ConnectAgainTips", loadConnectAgainTips, msg.param);
                break;
            case GAMEINST:
                OpenPanel(GAMEINST, "UI/GameInst", loadGameInst, msg.param);
                break;
            case NEWPLAYERTIPS:
                OpenPanel(NEWPLAYERTIPS, "UI/NewPlayerTips", loadNewPlayerTips, msg.param);
                break;
            case REVIVAL:
                OpenPanel(REVIVAL, "UI/Revival", loadRevival, msg.param);
                break;
            case KAIFU:
                KaifuPanelFlag = true;
                OpenPanel(KAIFU, "UI/Kaifu", loadKaifu, msg.param);
                break;
            case RECHARGEACTIVITY:
                rechargeActivityFlag = true;
                OpenPanel(RECHARGEACTIVITY, "UI/RechargeActivity", loadRECHARGEACTIVITY, msg.param);
                break;
            case OFFLINE:
                offLineFlag = true;
                OpenPanel(OFFLINE, "UI/Offline", loadOFFLINE, msg.param);
                break;
            case MOUNT:
                MountFlag = true;
                OpenPanel(MOUNT, "UI/Mount", loadMount, msg.param);
                break;
            case ZHUANSHENGSHIZHE:
                ZhuanShengShiZheFlag = true;
                OpenPanel(ZHUANSHENGSHIZHE, "UI/Zhuansheng", loadZhuanShengShiZhe, msg.param);
                break;
            // Queued directly instead of through OpenPanel, so UIPanelState keeps its last value.
            case (int)Msghead.MessageType.UI_GAMESCENE_GO:
                _addJob(new AssetInfo("UI/Loading", TaskType.UI, loadLoading, msg.param));
                break;
            case (int)Msghead.MessageType.NEWPLAYER_DESTROY:
                // Passes true, so the tips panel is destroyed rather than hidden.
                ClosePanel(NEWPLAYERTIPS, true);
                break;
            case (int)Msghead.MessageType.NETWORK_LOST:
                ShowNoNetworkTips();
                break;
            case (int)Msghead.MessageType.SESSION_CHECK:
                ShowConnectAgainTips();
                break;
            case (int)Msghead.MessageType.BACK_SELECT_CHAR:
                BackToSelectChar();
                break;
            case (int)Msghead.MessageType.SESSION_CLOSED:
                // Runs as a coroutine with the message's param, so its steps can span later
                // frames.
                StartCoroutine(SessionClosed(msg.param));
                break;
        }
    }

    private void OpenPanel(int type, string path, LoadCallback loader, object param)
    {
        // Example: OpenPanel(KAIFU, "UI/Kaifu", loadKaifu, 3) sets UIPanelState to 16 and queues a
        // UI job whose callback later receives 3 along with the loaded prefab.
        UIPanelState = type;
        _addJob(new AssetInfo(path, TaskType.UI, loader, param));
    }

    /// <summary>
    /// destroy为true时销毁该类型的界面，否则隐藏；界面字段和打开标记都清空。不改动TipsNum，调用者正在遍历它。
    /// </summary>
    public void ClosePanel(int type, bool destroy)
    {
        // Each case reads the field and nulls it in one step, so closing the same type twice finds
        // null the second time and returns.
        GameObject panel = null;
        // Types with no case here, such as TSTIPS or NPCMAPPANEL, leave panel null and change
        // nothing.
        switch (type)
        {
            case LOGINPANEL: panel = loginPanel; loginPanel = null; break;
            case REGISTER: panel = registerPanel; registerPanel = null; break;
            case SELECTSERV: panel = selectServerPanel; selectServerPanel = null; break;
            case SELECTCHAR: panel = selectCharacterPanel; selectCharacterPanel = null; break;
            case CREATECHAR: panel = createCharacterPanel; createCharacterPanel = null; break;
            case NONETWORKTIPS: panel = noNetworkTipsPanel; noNetworkTipsPanel = null; break;
            case CONNECTAGAINTIPS: panel = connectAgainTipsPanel; connectAgainTipsPanel = null; break;
            case GAMEINST: panel = GameInstPanel; GameInstPanel = null; break;
            case NEWPLAYERTIPS: panel = newPlayerTipsPanel; newPlayerTipsPanel = null; break;
            case REVIVAL: panel = RevivalPanel; RevivalPanel = null; break;
            case KAIFU: panel = kaifuPanel; kaifuPanel = null; KaifuPanelFlag = false; break;
            case RECHARGEACTIVITY: panel = rechargeActivityPanel; rechargeActivityPanel = null; rechargeActivityFlag = false; break;
            case OFFLINE: panel = offLinePanel; offLinePanel = null; offLineFlag = false; break;
            case MOUNT: panel = MountPanel; MountPanel = null; MountFlag = false; break;
            case ZHUANSHENGSHIZHE: panel = ZhuanshengPanel; ZhuanshengPanel = null; ZhuanShengShiZheFlag = false; break;
            case RCHDTIPS: panel = RCHDtips; RCHDtips = null; RCHDtipsFlag = false; break;
            case GETSPIRITTIPS: panel = getSpiritTipsPanel; getSpiritTipsPanel = null; break;
            case SPIRITTIPS: panel = spiritTipsPanel; spiritTipsPanel = null; break;
        }
        if (panel == null)
            return;
        // Unity's Destroy takes effect at the end of the frame. Hiding keeps the object alive, but
        // with its field already null, only other references reach it.
        if (destroy)
            Destroy(panel);
        else
            panel.SetActive(false);
    }

    void PlayDengLuSound()
    {
        // GetComponent returns null if the object has no AudioSource, and the Play call then
        // throws.
        _dengLuSound.GetComponent<AudioSource>().Play();
    }

    void PanelOut(bool show)
    {
        _GamePanelOut.gameObject.SetActive(show);
    }

    void DestroyGuildTipsPanel()
    {
        // Nulls the field after destroying it, so a second call does nothing.
        if (guildTipsPanel != null)
        {
            Destroy(guildTipsPanel);
            guildTipsPanel = null;
        }
    }
}
