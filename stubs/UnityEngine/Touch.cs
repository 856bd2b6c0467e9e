// Stand-in for UnityEngine.Touch and UnityEngine.TouchPhase (a finger on a touch screen).
namespace UnityEngine
{
    public struct Touch
    {
        public TouchPhase phase { get; }
        public Vector2 position { get; }
    }

    public enum TouchPhase
    {
        Began,
        Ended,
        Canceled,
    }
}
