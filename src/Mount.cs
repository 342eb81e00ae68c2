// Plain stand-in for the game's mount panel script: it keeps the data it was opened with.
using UnityEngine;

public class Mount : MonoBehaviour
{
    public string mData;

    public void Init(string data)
    {
        mData = data;
    }
}
