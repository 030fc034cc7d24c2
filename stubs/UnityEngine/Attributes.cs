// Stand-in for the Unity engine (UnityEngine): inspector attributes and UnityEngine.Events.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        // Listeners wired while a scene is built stand for the inspector's: copies of the object keep them.
        internal UnityAction persistent, calls;
        public void AddListener(UnityAction call) { if (Engine.building) persistent += call; else calls += call; }
        public void Invoke() { persistent?.Invoke(); calls?.Invoke(); }
    }
}
