using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Root of a pooled object: ObjectPool puts one on every copy it makes. It finds the object's
/// ContainerComponents (its own and its children's, down to any nested Container), runs their
/// Init once, wakes them when the object is placed and hibernates them when it is put away.
/// </summary>
public class Container : MonoBehaviour
{
    private readonly List<ContainerComponent> _components = new List<ContainerComponent>();
    private int _flags;

    /// <summary>
    /// True between WakeUp and Disable/ReturnToPool. Objects that are not alive stay where they
    /// are (a disabled menu keeps running its coroutines) but no touch reaches them, and their
    /// components are disabled, so they get no Update.
    /// </summary>
    public bool alive { get; private set; }

    /// <summary>
    /// True while the object lies in ObjectPool, waiting to be handed out again.
    /// </summary>
    internal bool InPool
    {
        get { return _inPool; }
        set
        {
            // A parked object stays active, so that a script on it can still start a coroutine
            // once it is put away (ButtonShowMenu shows the next menu after its own menu has put
            // it away); the coroutines it ran before end and its enabled scripts are switched off
            // instead, so nothing in the pool updates.
            _inPool = value;
            if (value)
            {
                foreach (MonoBehaviour script in GetComponentsInChildren<MonoBehaviour>(true))
                {
                    script.StopAllCoroutines();
                    if (script.enabled)
                    {
                        script.enabled = false;
                        _parkedScripts.Add(script);
                    }
                }
            }
            else
            {
                foreach (MonoBehaviour script in _parkedScripts)
                {
                    if (script != null)
                    {
                        script.enabled = true;
                    }
                }
                _parkedScripts.Clear();
            }
        }
    }

    private bool _inPool;
    private readonly List<MonoBehaviour> _parkedScripts = new List<MonoBehaviour>();

    public GameObject myGameObject { get; private set; }

    public Transform myTransform { get; private set; }

    /// <summary>
    /// The prefab this object was copied from.
    /// </summary>
    public GameObject Prefab { get; private set; }

    /// <summary>
    /// Units are the enemy's; towers and everything else belong to the player.
    /// </summary>
    public FriendlyStatuses FriendlyStatus
    {
        get { return Unit != null ? FriendlyStatuses.Enemy : FriendlyStatuses.Player; }
    }

    public ButtonBase Button { get; private set; }

    public ImageBase Image { get; private set; }

    public ImageObject ImageObject { get; private set; }

    public TextBox TextBox { get; private set; }

    public MenuBase Menu { get; private set; }

    public ColorController Color { get; private set; }

    public HPController HP { get; private set; }

    public iMove Move { get; private set; }

    public UnitAnimation animation { get; private set; }

    public ShootController Shoot { get; private set; }

    public TowerController Tower { get; private set; }

    public UnitController Unit { get; private set; }

    /// <summary>
    /// Called once by ObjectPool on a new copy: finds the components and runs their Init, in
    /// hierarchy order.
    /// </summary>
    internal void Setup(GameObject prefab)
    {
        Prefab = prefab;
        myGameObject = gameObject;
        myTransform = transform;
        Collect(myTransform);

        Button = Find<ButtonBase>();
        Image = Find<ImageBase>();
        ImageObject = Find<ImageObject>();
        TextBox = Find<TextBox>();
        Menu = Find<MenuBase>();
        Color = Find<ColorController>();
        HP = Find<HPController>();
        Move = Find<iMove>();
        animation = Find<UnitAnimation>();
        Shoot = Find<ShootController>();
        Tower = Find<TowerController>();
        Unit = Find<UnitController>();

        Object[] kinds = { Button, Image, ImageObject, TextBox, Menu, Color, HP, Move, animation, Shoot, Tower, Unit };
        for (int i = 0; i < kinds.Length; i++)
        {
            if (kinds[i] != null)
            {
                _flags |= 1 << i;
            }
        }

        foreach (ContainerComponent component in _components)
        {
            component.parentContainer = this;
        }
        foreach (ContainerComponent component in _components.ToArray())
        {
            component.Init_DontCallMeManually();
        }
        SetEnabled(false);
    }

    private void SetEnabled(bool on)
    {
        foreach (ContainerComponent component in _components)
        {
            component.enabled = on;
        }
    }

    private void Collect(Transform t)
    {
        _components.AddRange(t.GetComponents<ContainerComponent>());
        foreach (Transform child in t)
        {
            // A child with its own Container is a pooled object of its own.
            if (child.GetComponent<Container>() == null)
            {
                Collect(child);
            }
        }
    }

    private T Find<T>() where T : ContainerComponent
    {
        foreach (ContainerComponent component in _components)
        {
            if (component is T)
            {
                return (T)component;
            }
        }
        return null;
    }

    /// <summary>
    /// Wakes the object where it is.
    /// </summary>
    public void WakeUp()
    {
        Wake();
    }

    /// <summary>
    /// Wakes the object at a position relative to its current parent; an object already awake
    /// stays where it is (myGUI.ShowMenu on a menu still sliding away lets it slide back in).
    /// </summary>
    public void WakeUp(Vector3 position)
    {
        if (!alive)
        {
            myTransform.localPosition = position;
        }
        Wake();
    }

    /// <summary>
    /// Wakes the object under parent, keeping its local position, rotation and scale.
    /// </summary>
    public void WakeUp(Transform parent)
    {
        myTransform.SetParent(parent, false);
        Wake();
    }

    public void WakeUp(Transform parent, Vector3 localPosition)
    {
        myTransform.SetParent(parent, false);
        myTransform.localPosition = localPosition;
        Wake();
    }

    /// <summary>
    /// Runs the components' WakeUp and then PostWakeUp; an object that is already alive is not
    /// woken again.
    /// </summary>
    private void Wake()
    {
        if (alive)
        {
            return;
        }
        alive = true;
        SetEnabled(true);
        foreach (ContainerComponent component in _components.ToArray())
        {
            component.WakeUp_DontCallMeManually();
        }
        foreach (ContainerComponent component in _components.ToArray())
        {
            component.AfterWakeUp();
        }
    }

    /// <summary>
    /// Hibernates the components but keeps the object where it is, for a later WakeUp.
    /// </summary>
    public void Disable()
    {
        if (!alive)
        {
            return;
        }
        alive = false;
        foreach (ContainerComponent component in _components.ToArray())
        {
            component.Hibernate_DontCallMeManually();
        }
        SetEnabled(false);
    }

    /// <summary>
    /// Hibernates the object (if alive) and gives it back to ObjectPool.
    /// </summary>
    public void ReturnToPool()
    {
        if (InPool)
        {
            return;
        }
        Disable();
        ObjectPool.Return(this);
    }

    /// <summary>
    /// Whether the two objects carry the same kinds of parts (button, image, unit, tower...).
    /// </summary>
    public bool HasSameFlagsAs(Container other)
    {
        return _flags == other._flags;
    }
}
