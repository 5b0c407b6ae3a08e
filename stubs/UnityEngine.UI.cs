// Stand-in for the Unity engine's UnityEngine.UI and UnityEngine.Events: only what src/ and the start call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Component { public string text = ""; public Color color = Color.white; }
    public class Image : Component { public Sprite sprite; public Color color = Color.white; }
    /// <summary>
    /// This Button gets no pointer input; onClick runs only when invoked, unlike Unity's.
    /// </summary>
    public class Button : Component { public Events.UnityEvent onClick = new(); public bool interactable = true; }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public class UnityEvent
    {
        List<UnityAction> calls = new();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (var call in calls.ToList()) call(); }
    }
}
