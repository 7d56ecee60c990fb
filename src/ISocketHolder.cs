using UnityEngine;

/// <summary>
/// A robot hand stage that offers a socket transform where the next stage is attached.
/// </summary>
public interface ISocketHolder
{
    Transform Socket { get; }
}
