// Stand-in for the Unity engine (UnityEngine): Camera projections between screen, viewport and world (no rendering), and Screen.
namespace UnityEngine;

public static class Screen
{
    public static int width { get; internal set; } = 1024;
    public static int height { get; internal set; } = 768;
}

public class Camera : Behaviour
{
    public bool orthographic { get; set; }
    public float orthographicSize { get; set; } = 5f;
    public float fieldOfView { get; set; } = 60f;
    public float nearClipPlane { get; set; } = 0.3f;
    public float farClipPlane { get; set; } = 1000f;
    public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

    public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
    public int pixelWidth => (int)pixelRect.width;
    public int pixelHeight => (int)pixelRect.height;
    public float aspect => pixelHeight == 0 ? 1f : pixelWidth / (float)pixelHeight;

    // Half the view's size at distance 1 (perspective) or in world units (orthographic).
    Vector2 HalfExtent
    {
        get
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }
    }

    // A point in camera space (x right, y up, z forward) for a viewport point at depth z.
    Vector3 ViewportToCamera(Vector3 v)
    {
        var half = HalfExtent;
        float scale = orthographic ? 1f : v.z;
        return new Vector3((v.x * 2f - 1f) * half.x * scale, (v.y * 2f - 1f) * half.y * scale, v.z);
    }

    public Vector3 ViewportToWorldPoint(Vector3 position) => transform.position + transform.rotation * ViewportToCamera(position);

    public Vector3 WorldToViewportPoint(Vector3 position)
    {
        var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
        var half = HalfExtent;
        float scale = orthographic ? 1f : (local.z == 0 ? 1e-6f : local.z);
        return new Vector3(local.x / scale / half.x * 0.5f + 0.5f, local.y / scale / half.y * 0.5f + 0.5f, local.z);
    }

    public Vector3 ScreenToViewportPoint(Vector3 position)
    {
        var p = pixelRect;
        return new Vector3((position.x - p.x) / p.width, (position.y - p.y) / p.height, position.z);
    }

    public Vector3 ViewportToScreenPoint(Vector3 position)
    {
        var p = pixelRect;
        return new Vector3(position.x * p.width + p.x, position.y * p.height + p.y, position.z);
    }

    public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));
    public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewportPoint(position));

    // From the near plane: straight ahead for an orthographic camera, through the point for a perspective one.
    public Ray ViewportPointToRay(Vector3 position)
    {
        var near = ViewportToCamera(new Vector3(position.x, position.y, nearClipPlane));
        var dir = orthographic ? Vector3.forward : near;
        return new Ray(transform.position + transform.rotation * near, transform.rotation * dir);
    }
}
