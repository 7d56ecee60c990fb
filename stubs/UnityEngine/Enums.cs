// Stand-in for the Unity engine (UnityEngine): small enums shared by several parts, and the UnityEngine.Rendering and UnityEngine.SocialPlatforms namespaces.
namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum LogType { Error, Warning, Log, Exception }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, ShadowsOnly }
}

namespace UnityEngine.SocialPlatforms
{
    // The namespace only has to exist (src imports it and uses nothing from it).
    public interface ILocalUser { }
}
