// Plain stand-in for the game's revival panel script: it keeps who killed the player.
using UnityEngine;

public class RevivalController : MonoBehaviour
{
    public UIMsgReceive _UIMsgReceive;
    public string mKiller;

    public void SetDieDate(string whoKillMe)
    {
        mKiller = whoKillMe;
    }
}
