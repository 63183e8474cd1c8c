// Stand-in for NGUI's UIRoot/UICamera (NGUI plug-in): the root's scaling settings and UICamera, which brings its Camera along (RequireComponent).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling
    {
        Flexible,
        ConstrainedOnMobiles,
    }

    public Scaling scalingStyle = Scaling.Flexible;
    public int manualWidth = 1280;
    public int manualHeight = 720;
    public bool fitWidth;
    public bool fitHeight = true;
}

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
}
