// Plain stand-in for the game's rebirth messenger panel script: it keeps the task data it was given.
using UnityEngine;

public class Zhuanshengshizhe : MonoBehaviour
{
    public XmlDataParse mData;

    public void setMessage(XmlDataParse data)
    {
        mData = data;
    }
}
