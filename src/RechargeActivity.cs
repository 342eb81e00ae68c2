// Plain stand-in for the game's recharge activity panel script: it keeps the talk it was opened with.
using UnityEngine;

public class RechargeActivity : MonoBehaviour
{
    public UIMsgReceive _UiMsgReceive;
    public ItemTipPanel mItemTipPanel;
    public int mTalkId;
    public string mMsg;

    public void Init(int talkid, string msg)
    {
        mTalkId = talkid;
        mMsg = msg;
    }
}
