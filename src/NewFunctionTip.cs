// Plain stand-in for the shortcut bar's new-function tip.
using UnityEngine;

public class NewFunctionTip : MonoBehaviour
{
    public void OutTip()
    {
        gameObject.SetActive(false);
    }
}
