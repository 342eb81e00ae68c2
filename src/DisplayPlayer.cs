// Plain stand-in for the player shown on the map.
using UnityEngine;

public class DisplayPlayer : MonoBehaviour
{
    public bool mMoving;
    public bool mEnded;

    public void StopMove()
    {
        mMoving = false;
    }

    public void DestroyTheEnd(bool all)
    {
        mEnded = true;
    }
}
