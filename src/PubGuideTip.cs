// Plain stand-in for the game's guide tip.
using UnityEngine;

public class PubGuideTip : MonoBehaviour
{
    public void On_Destroy(bool destroy)
    {
        gameObject.SetActive(false);
    }
}
