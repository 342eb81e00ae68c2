// Plain stand-in for the game's loading panel script: it keeps which load process was started.
using UnityEngine;

public class LoadingPanel : MonoBehaviour
{
    public enum MyType
    {
        LoadingPanel,
        ConnectAgainTips,
    }

    public MyType mType;
    public UIMsgReceive _uiMsgRce;
    public bool Hide;
    public bool mLoading;
    public int mLoadType;

    public void StartLoadProcess(int type, bool flag)
    {
        mLoadType = type;
        mLoading = true;
    }
}
