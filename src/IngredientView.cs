using UnityEngine;

/// <summary>
/// A prepared ingredient on screen; dropped on the plate it is handed to the Plater, elsewhere it
/// falls.
/// </summary>
public class IngredientView : MonoBehaviour
{
    public Ingredient ingredient;

    /// <summary>
    /// Casts from the mouse; the prefab sits on the Ignore Raycast layer, so the cast does not hit
    /// the ingredient itself.
    /// </summary>
    public void StopDrag()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out RaycastHit hit, 1000) && hit.collider.TryGetComponent(out Plater plater))
        {
            plater.SetFood(this);
        }
        else
        {
            GetComponent<Rigidbody>().isKinematic = false;
        }
    }
}
