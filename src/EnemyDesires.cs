using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The food types an enemy wants served.
/// </summary>
[System.Serializable]
public class EnemyDesires
{
    [SerializeField] private List<FoodType> desires;

    /// <summary>
    /// Keeps its own copy of the list.
    /// </summary>
    public EnemyDesires(List<FoodType> desires)
    {
        this.desires = new List<FoodType>(desires);
    }

    public List<FoodType> Get()
    {
        return desires;
    }
}
