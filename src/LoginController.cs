// Plain stand-in for the game's login screen controller: each member keeps the state its name says.
using UnityEngine;

public class LoginController : MonoBehaviour
{
    public static bool startChange;

    public GameObject mBg;
    public GameObject GameCon;
    public GameObject LittleMap;
    public GameObject mAuthenTips;
    public UILabel tipsText;
    public bool mCheckNet;
    public bool mShowStaticBG;
    public bool mEnterGame;

    public void ShowStaticBG()
    {
        mShowStaticBG = true;
        mBg.SetActive(true);
    }

    public void EnterGame()
    {
        mEnterGame = true;
    }
}
