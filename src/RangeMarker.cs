using UnityEngine;

/// <summary>
/// Circle showing the range of the turret being placed: one marker object, made when first needed
/// (again after a scene load), scaled to the range's diameter in cells and shown until Hide.
/// </summary>
public static class RangeMarker
{
    private static GameObject _marker;

    private static GameObject Marker
    {
        get
        {
            if (_marker == null)
            {
                _marker = new GameObject("RangeMarker");
            }
            return _marker;
        }
    }

    public static void SetRange(int range)
    {
        Marker.transform.localScale = new Vector3(range * 2, 1f, range * 2);
        Marker.SetActive(true);
    }

    public static void SetPosition(Vector3 position)
    {
        Marker.transform.position = position;
        Marker.SetActive(true);
    }

    public static void Hide()
    {
        Marker.SetActive(false);
    }
}
