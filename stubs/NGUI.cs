// Stand-in for NGUI, the outside UI library: UIPanel, UICamera and UILabel with only the members the game calls.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public enum RenderQueue
    {
        Automatic,
        StartAt,
    }

    public int depth;
    public RenderQueue renderQueue = RenderQueue.Automatic;
    public int startingRenderQueue = 3000;
    public string sortingLayerName = string.Empty;
}

public class UICamera : MonoBehaviour
{
    static UICamera mFirst;

    public int eventReceiverMask = -1;

    /// <summary>The Camera beside the first UICamera of the scene.</summary>
    public static Camera mainCamera
    {
        get { return mFirst != null ? mFirst.GetComponent<Camera>() : null; }
    }

    void Awake()
    {
        if (mFirst == null)
            mFirst = this;
    }
}

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
}
