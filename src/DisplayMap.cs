// Plain stand-in for the game's map system: the state the teardowns reset, and a map data list.
using System.Collections.Generic;

/// <summary>
/// Scene.Build sets mTarget back to null. The other fields are static and keep their values across
/// receivers unless a teardown resets them.
/// </summary>
public static class DisplayMap
{
    public class VDDPreLoader
    {
        public bool mEnded;

        public void DestroyTheEnd()
        {
            mEnded = true;
        }
    }

    public static List<LayerEffect> mLayerEffect = new List<LayerEffect>();
    public static VDDPreLoader mVDDPreLoader;
    public static DisplayPlayer mTarget;
    public static List<int> mMapData = new List<int>();
    public static bool mMapEnded;
    public static bool ChangeCameraSize;
    public static bool ChangeMapLoading;
    public static bool mIsCrossAuto;
    public static bool mUpdatePos;
    public static bool mIsOutHookPoint;
    public static bool mIsAutoLogin;
    public static bool initflag;
    public static bool mFlyToFight;
    public static bool mIsDoTask;
    public static int mConnectState;
    public static int mAutoFightState;
    public static int mWorldExp;
    public static int mOneSkill;
    public static int mLastFindTargetID;
    public static string mLastFindTargetName = string.Empty;
    public static string mTmzcState = string.Empty;

    /// <summary>
    /// Clears mMapData whatever the all flag is.
    /// </summary>
    public static void CleanData(bool all = false)
    {
        mMapData.Clear();
    }

    /// <summary>
    /// Sets mMapEnded whatever all is, and nothing in this class sets it back to false.
    /// </summary>
    public static void DestroyTheEnd(bool all)
    {
        mMapEnded = true;
    }
}
