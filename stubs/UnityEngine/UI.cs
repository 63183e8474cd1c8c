// Stand-in for the UnityEngine.UI namespace (Unity's uGUI): the scripts only import it and use no uGUI type;
// Graphic is here so that the namespace exists.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
    }
}
