// Plain stand-in for the game's camera effects.
using UnityEngine;

public class GameCameraEffect : MonoBehaviour
{
    public bool mInMap;
    public bool mMapLoading;

    public void InMap()
    {
        mInMap = true;
    }

    public void DestroyMapLoading()
    {
        mMapLoading = false;
    }
}
