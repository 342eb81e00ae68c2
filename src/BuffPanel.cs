// Plain stand-in for the game's buff icons above the player.
using System.Collections.Generic;
using UnityEngine;

public class BuffPanel : MonoBehaviour
{
    public List<int> mBuffItems = new List<int>();

    public void RemoveAllBuffItem()
    {
        mBuffItems.Clear();
    }
}
