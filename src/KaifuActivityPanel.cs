// Plain stand-in for the game's server-opening activity panel script.
using UnityEngine;

public class KaifuActivityPanel : MonoBehaviour
{
    public int mFromID;
}
