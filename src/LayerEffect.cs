// Plain stand-in for a map layer effect.
using UnityEngine;

public class LayerEffect : MonoBehaviour
{
    public bool mInit = true;

    public void DestroyTheEnd()
    {
        mInit = false;
    }

    public void Init()
    {
        mInit = true;
    }
}
