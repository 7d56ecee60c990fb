using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Touch dispatcher, on the GUI object. Every frame, unless blocked, each touch of Input is sent
/// as IColliderController events to what it hits: first every GUI collider (layer 8, GUI camera);
/// if it hits none, the world colliders of the game camera, nearest first, until one marks the
/// touch handled (HPColliderHolder.ActionHandled). Moves, ends and cancels go to what the touch
/// began on. A world touch that is not handled also tells the menus the world point under the
/// finger (Command "WorldHitPoint") while the finger is down. Then myGUI.ProcessTouch gets the
/// touch, so menus see after their colliders whether the touch was outside them; a touch that
/// began on a tower is the tower's (the tap that opens its menu is no touch outside it), and the
/// menus do not get it.
/// Objects under a Container that is not alive get no events.
/// </summary>
public class FingerManager : MonoBehaviour
{
    private const int GuiLayerMask = 1 << 8;

    private static bool _blocked;

    /// <summary>
    /// What each finger (by fingerId) began on, and whether that was the world.
    /// </summary>
    private readonly Dictionary<int, List<IColliderController>> _targets = new Dictionary<int, List<IColliderController>>();
    private readonly Dictionary<int, bool> _worldTouches = new Dictionary<int, bool>();

    public static void BlockFingerManager()
    {
        _blocked = true;
    }

    public static void UnblockFingerManager()
    {
        _blocked = false;
    }

    private void Update()
    {
        if (_blocked)
        {
            return;
        }
        foreach (Touch touch in Input.touches)
        {
            Dispatch(touch);
        }
    }

    private void Dispatch(Touch touch)
    {
        List<IColliderController> targets;
        _targets.TryGetValue(touch.fingerId, out targets);
        bool world;
        _worldTouches.TryGetValue(touch.fingerId, out world);

        switch (touch.phase)
        {
            case TouchPhase.Began:
                HPColliderHolder.ActionHandled = false;
                targets = ControllersAt(touch.position, out world);
                _targets[touch.fingerId] = targets;
                _worldTouches[touch.fingerId] = world;
                foreach (IColliderController target in targets)
                {
                    if (IsReachable(target))
                    {
                        target.OnTouchDown();
                    }
                    if (world && HPColliderHolder.ActionHandled)
                    {
                        break;
                    }
                }
                if (world && !HPColliderHolder.ActionHandled)
                {
                    SendWorldHitPoint(touch.position);
                }
                break;

            case TouchPhase.Moved:
                if (targets != null)
                {
                    foreach (IColliderController target in targets.ToArray())
                    {
                        if (IsReachable(target))
                        {
                            target.OnTouchDrag(new TouchEventArgs(touch.deltaPosition));
                        }
                    }
                    if (world && !HPColliderHolder.ActionHandled)
                    {
                        SendWorldHitPoint(touch.position);
                    }
                }
                break;

            case TouchPhase.Ended:
            case TouchPhase.Canceled:
                if (targets != null)
                {
                    foreach (IColliderController target in targets.ToArray())
                    {
                        if (!IsReachable(target))
                        {
                            continue;
                        }
                        if (touch.phase == TouchPhase.Ended)
                        {
                            target.OnTouchUp();
                        }
                        else
                        {
                            target.OnTouchCancel();
                        }
                    }
                    _targets.Remove(touch.fingerId);
                    _worldTouches.Remove(touch.fingerId);
                }
                break;
        }

        if (!(world && targets != null && targets.Exists(target => target is TowerCollider)))
        {
            myGUI.ProcessTouch(touch.position, touch.phase);
        }
    }

    /// <summary>
    /// What a touch beginning at the point goes to: the controllers of the GUI colliders under
    /// it, or else (world) those of the world colliders, nearest first.
    /// </summary>
    public static List<IColliderController> ControllersAt(Vector2 position, out bool world)
    {
        List<IColliderController> targets = GuiControllers(position);
        world = targets.Count == 0;
        return world ? WorldControllers(position) : targets;
    }

    /// <summary>
    /// The controllers of every GUI collider under the point.
    /// </summary>
    private static List<IColliderController> GuiControllers(Vector2 position)
    {
        var found = new List<IColliderController>();
        Camera cameraGui = CameraGUI.Get();
        if (cameraGui != null)
        {
            Ray ray = cameraGui.ScreenPointToRay(position);
            AddControllers(Physics.RaycastAll(ray, float.PositiveInfinity, GuiLayerMask), found);
        }
        return found;
    }

    /// <summary>
    /// The controllers of the world colliders under the point, nearest first.
    /// </summary>
    private static List<IColliderController> WorldControllers(Vector2 position)
    {
        var found = new List<IColliderController>();
        Camera cameraGame = CameraGame.Get();
        if (cameraGame != null)
        {
            Ray ray = cameraGame.ScreenPointToRay(position);
            AddControllers(Physics.RaycastAll(ray, float.PositiveInfinity, Physics.DefaultRaycastLayers & ~GuiLayerMask), found);
        }
        return found;
    }

    /// <summary>
    /// Adds, once each, the controller on each hit object or else on its nearest parent with one.
    /// </summary>
    private static void AddControllers(RaycastHit[] hits, List<IColliderController> found)
    {
        foreach (RaycastHit hit in hits)
        {
            for (Transform t = hit.collider.transform; t != null; t = t.parent)
            {
                IColliderController controller = t.GetComponent<IColliderController>();
                if (controller != null)
                {
                    if (!found.Contains(controller) && IsReachable(controller))
                    {
                        found.Add(controller);
                    }
                    break;
                }
            }
        }
    }

    private static bool IsReachable(IColliderController controller)
    {
        Component component = controller as Component;
        return component != null && IsReachable(component.gameObject);
    }

    /// <summary>
    /// False for destroyed or inactive objects and for those with a Container up the hierarchy
    /// that is not alive (a parked or hidden object keeps its children): such objects get no touch.
    /// </summary>
    public static bool IsReachable(GameObject gameObject)
    {
        if (gameObject == null || !gameObject.activeInHierarchy)
        {
            return false;
        }
        for (Transform t = gameObject.transform; t != null; t = t.parent)
        {
            Container container = t.GetComponent<Container>();
            if (container != null && !container.alive)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Tells the menus the world point under the finger: where the game camera's ray meets the
    /// nearest world collider, or else the ground plane y = 0.
    /// </summary>
    private static void SendWorldHitPoint(Vector2 position)
    {
        Camera cameraGame = CameraGame.Get();
        if (cameraGame == null)
        {
            return;
        }
        Ray ray = cameraGame.ScreenPointToRay(position);
        RaycastHit hit;
        Vector3 point;
        if (Physics.Raycast(ray, out hit, float.PositiveInfinity, Physics.DefaultRaycastLayers & ~GuiLayerMask))
        {
            point = hit.point;
        }
        else if (ray.direction.y < 0f && ray.origin.y > 0f)
        {
            point = ray.GetPoint(ray.origin.y / -ray.direction.y);
        }
        else
        {
            return;
        }
        myGUI.Command(iTween.Hash("WorldHitPoint", point));
    }
}
