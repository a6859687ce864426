/*
 * Contract for objects that report a world position and can be collected.
 */
using UnityEngine;

public interface ICollectable
{
    Vector3 GetPosition();
    void BeCollected();
}
