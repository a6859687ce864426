/*
 * Ingredient asset holding display text, prep time, view prefab, damage and color, and ordered by
 * its id.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "Ingredient",menuName = "Kitchen/Data/Ingredient")]
public class IngredientSO : ScriptableObject,System.IComparable
{
    [SerializeField] private string _name,_id;
    [SerializeField] private string _description;
    [SerializeField] private float basePrepTime;
    [SerializeField] private IngredientView prefab;
    [SerializeField] private float damage;
    [SerializeField] private Color color;

    public string Name => _name;
    public Color Color => color;

    public string Description => _description;

    public float BasePrepTime => basePrepTime;

    public IngredientView Prefab => prefab;

    public float Damage => damage;

    /// <summary>
    /// Orders by _id using ordinal comparison, so "B" sorts before "a". A null argument sorts
    /// before any asset, and an argument that is not an IngredientSO throws.
    /// </summary>
    public int CompareTo(object obj)
    {
        if (obj == null)
        {
            return 1;
        }

        IngredientSO other = obj as IngredientSO;
        if (other != null)
        {
            return string.Compare(_id, other._id, System.StringComparison.Ordinal);
        }

        throw new System.ArgumentException("Object is not an IngredientSO");
    }
}
