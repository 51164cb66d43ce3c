// Stand-in for the Unity engine's UI components: only the text that the scripts read and write.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; } = "";
    }

    public class InputField : Component
    {
        public string text { get; set; } = "";
    }
}
