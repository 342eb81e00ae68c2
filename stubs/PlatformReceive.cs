// Stand-in for the platform's sign-in SDK, the type of UIMsgReceive.m_Recieve. It signs no one in:
// it keeps that an account switch was asked for, and answers the session check with mSessionValid,
// which a run sets (the session holds by default), through the game's callback IsBackToLogin.
public class PlatformReceive
{
    readonly UIMsgReceive mReceiver;

    public bool mSessionValid = true;
    public bool mSwitchAccountAsked;

    public PlatformReceive(UIMsgReceive receiver)
    {
        mReceiver = receiver;
    }

    public void SwitchAccount()
    {
        mSwitchAccountAsked = true;
    }

    public void isSessionValid()
    {
        mReceiver.IsBackToLogin(mSessionValid);
    }
}
