using UnityEngine;

/// <summary>
/// An evening enemy that dies once every one of its desires has been served.
/// </summary>
public class Enemy : MonoBehaviour
{
    [SerializeField] private EnemyDataSO data;
    private EnemyDesires desires;

    private void Awake()
    {
        // Desires is a copy, so serving this enemy leaves the asset and other enemies untouched.
        desires = data.Desires;
    }

    public void Deliver(Recipe recipe)
    {
        desires.Get().Remove(recipe.type);
        if (desires.Get().Count == 0)
        {
            // Leaves the field at once, so the spawner places the next enemy among the living only.
            gameObject.SetActive(false);
            GameplayEvents.EnemyDeath(this);
            Destroy(gameObject);
        }
    }

    public void RemoveSalad()
    {
        desires.Get().RemoveAll(desire => desire == FoodType.Salad);
    }
}
