/*
 * Moves a Rigidbody object to follow the mouse during an EventSystem drag, optionally making it
 * kinematic while held, and fires UnityEvents when the drag starts and ends.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class Draggable : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    private Rigidbody rb;
    public bool setKinematic = true;
    
    public UnityEvent onDragStart;
    public UnityEvent onDragEnd;
    
    private void Start()
    {
        rb = GetComponent<Rigidbody>();
    }
    
    public void OnBeginDrag(PointerEventData eventData)
    {
        if(setKinematic)
        {
            // Kinematic while dragging so gravity and collisions don't pull against MovePosition.
            rb.isKinematic = true;
        }
        
        onDragStart.Invoke();
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 mousePos = Input.mousePosition;
        // ScreenToWorldPoint reads z as distance from the camera, so the object's z offset from
        // the camera keeps it at its current depth.
        mousePos.z = transform.position.z - Camera.main.transform.position.z;
        Vector3 objPos = Camera.main.ScreenToWorldPoint(mousePos);
        rb.MovePosition(objPos);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if(setKinematic)
        {
            rb.isKinematic = false;
        }
        
        onDragEnd.Invoke();
    }
}
