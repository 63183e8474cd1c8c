// Stand-in for the UnityEngine.UI namespace (Unity's uGUI): the scripts only import it and use no uGUI type;
// this (internal) class is here so that the namespace exists.
namespace UnityEngine.UI
{
    internal class Graphic
    {
    }
}
