// A stand-in for the Unity engine, not Unity: a UI text.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text = "";
}
