// Plain stand-in for the game's little map: each member keeps the state its name says.
using UnityEngine;

public class LittleMap : MonoBehaviour
{
    public bool ShowRightTop = true;
    public bool mShowTips;
    public int mXSHDTime;
    public int mActivityRefreshCount;

    public void PickUpMapPanel()
    {
        ShowRightTop = true;
    }

    public void CancelTips()
    {
        mShowTips = false;
    }

    public void SetXSHDTime(int time)
    {
        mXSHDTime = time;
    }

    public void SetActivityParam()
    {
        mActivityRefreshCount++;
    }
}
