// Plain stand-in for the game's special new-function tip.
using UnityEngine;

public class NewFunctionTipsSpecial : MonoBehaviour
{
    public void DestroyTheEnd()
    {
        gameObject.SetActive(false);
    }
}
