// Stand-in for the namespace of Unity's own UI system (UnityEngine.UI); the scripts use NGUI, so
// nothing in it is called.
namespace UnityEngine.UI
{
}
