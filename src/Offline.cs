// Plain stand-in for the game's offline panel script: it keeps the message it was opened with.
using UnityEngine;

public class Offline : MonoBehaviour
{
    public LittleMap mlittleMap;
    public string mMsg;

    public void Init(string msg)
    {
        mMsg = msg;
    }
}
