using UnityEngine;

public class ObjectPoolLimiter : MonoBehaviour
{
	[SerializeField]
	int _limitIPad1;
	[SerializeField]
	int _limitIPad2;

    public GameObject objectPrefab;
    //store the count of prefabs that are available for usage
    public int LimitedTo
    {
        get
        {
			// The lightweight version uses _limitIPad1, all others _limitIPad2.
			return Main.IsLightweightVersion?_limitIPad1:_limitIPad2;
        }
    }
    public float TimeInterval;
}
