// Plain stand-in for the game's in-game message receiver: it holds the lists the teardowns clear.
using System.Collections.Generic;
using UnityEngine;

public class GameMsgReceive : MonoBehaviour
{
    public List<int> MeetList = new List<int>();
    public List<int> mPlayerItems = new List<int>();
    public BuffPanel Buff;

    public void CleanPlayerItem()
    {
        mPlayerItems.Clear();
    }
}
