/*
 * Scene pickup for an ingredient asset; it reports its position and destroys its GameObject when
 * collected.
 */
using UnityEngine;

public class IngredientCollectable : MonoBehaviour, ICollectable
{
    [SerializeField] private IngredientSO _ingredientData;
    
    public IngredientSO Data => _ingredientData;
    
    public Vector3 GetPosition()
    {
        return transform.position;
    }

    public void BeCollected()
    {
        Destroy(gameObject);
    }
}
