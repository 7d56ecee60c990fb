using UnityEngine;

/// <summary>
/// Base of every script on a pooled object: its Container calls the Init/WakeUp/Hibernate hooks
/// when the object is created, taken from ObjectPool and put away again.
/// </summary>
public class ContainerComponent : MonoBehaviour
{
    private Transform _myTransform;

    public Transform myTransform
    {
        get { return _myTransform ?? (_myTransform = transform); }
    }

    /// <summary>
    /// The Container of the pooled object this component belongs to; set by that Container when
    /// the object is created.
    /// </summary>
    public Container parentContainer { get; internal set; }

    /// <summary>
    /// Name that a pooled copy of the prefab called name has: instantiation adds "(Clone)".
    /// </summary>
    public static string GetRealName(string name)
    {
        return name + "(Clone)";
    }

    public virtual void Init_DontCallMeManually()
    {
    }

    public virtual void WakeUp_DontCallMeManually()
    {
    }

    public virtual void Hibernate_DontCallMeManually()
    {
    }

    /// <summary>
    /// Runs after every component of the container has woken up; ButtonBase hands it to
    /// PostWakeUp.
    /// </summary>
    internal virtual void AfterWakeUp()
    {
    }

    public void ReturnToPool()
    {
        parentContainer.ReturnToPool();
    }
}
