// Plain stand-ins for the game's globals and its network client, which keeps the requests it was asked
// to send instead of sending them to the game's server.
using System.Collections.Generic;

public static class Global
{
    public static InterClient mInterClient;
    public static int mUIOpenSoundCount;

    public static void UIOpenSound()
    {
        mUIOpenSoundCount++;
    }
}

public class InterClient
{
    public class MainCharacter
    {
        public int mJob;
    }

    public MainCharacter mMainCharacter = new MainCharacter();
    public List<string> mIconTalks = new List<string>();
    public List<int> mMountDesp = new List<int>();
    public bool mEnded;

    public void IconTalk(string name, string param, string id)
    {
        mIconTalks.Add(name + "|" + param + "|" + id);
    }

    public void GetMountDesp(int mountId)
    {
        mMountDesp.Add(mountId);
    }

    public void DestroyTheEnd()
    {
        mEnded = true;
    }
}
