/*
 * Tracks collectables whose colliders overlap this object's trigger. On the E key it hands the
 * nearest one to the inventory and tells it that it was collected. The trigger callbacks maintain
 * the list that both the pickup and the editor gizmo read.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerItemCollector : MonoBehaviour
{
    [SerializeField] private PlayerInventory inventory;
    /// <summary>
    /// A collectable is listed only between its trigger enter and exit, or until it is picked up.
    /// </summary>
    private List<ICollectable> _closeCollectables = new List<ICollectable>();
    
    private void OnDrawGizmos()
    {
        if (_closeCollectables.Count == 0)
        {
            Gizmos.color = Color.red;
        }
        else
        {
            Gizmos.color = Color.green;
        }
        Gizmos.DrawWireSphere(transform.position, 1);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            TryToPickup();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.TryGetComponent(out ICollectable collectable))
        {
            _closeCollectables.Add(collectable);
        }
    }
    
    void OnTriggerExit(Collider other)
    {
        if (other.TryGetComponent(out ICollectable collectable))
        {
            _closeCollectables.Remove(collectable);
        }
    }

    void TryToPickup()
    {
        ICollectable collectable = GetClosestIngredient();
        if (collectable != null)
        {
            inventory.Pickup(collectable);
            // Dropped from the list before BeCollected, so a later E press cannot offer it again
            // even if no trigger exit arrives.
            _closeCollectables.Remove(collectable);
            collectable.BeCollected();
        }
    }

    ICollectable GetClosestIngredient()
    {
        if (_closeCollectables.Count == 0) return null;
        if (_closeCollectables.Count == 1) return _closeCollectables[0];
        
        ICollectable closestCollectable = _closeCollectables[0];
        
        for (int i = 1; i < _closeCollectables.Count; i++)
        {
            // The strict less-than keeps the earlier entry on ties: distances 2, 1, 1 pick index
            // 1.
            if (Vector3.Distance(transform.position, _closeCollectables[i].GetPosition()) < Vector3.Distance(transform.position, closestCollectable.GetPosition()))
            {
                closestCollectable = _closeCollectables[i];
            }
        }

        return closestCollectable;
    }
}
