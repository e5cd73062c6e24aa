// Stands in for the Unity engine (the host, not rebuilt here): the UI event system's components only
// exist; no input reaches them.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }

    public class StandaloneInputModule : MonoBehaviour
    {
        public bool forceModuleActive { get; set; }
    }

    public class TouchInputModule : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    // The scripts name this namespace but use none of its controls: the example's `click` does what
    // a button, toggle or slider would.
    internal static class Controls { }
}
