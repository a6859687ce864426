/*
 * Keeps the player's ingredient counts, one entry per ingredient asset. Pickup accepts any
 * collectable, but only ingredient collectables change the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerInventory : MonoBehaviour
{
    public List<ItemCount> Inventory = new();

    public void Pickup(ICollectable collectable)
    {
        if (collectable is IngredientCollectable)
        {
            IngredientSO ingredient = ((IngredientCollectable)collectable).Data;

            // An existing entry grows in place: a second pickup of the same asset turns Count 1
            // into 2 and adds no new entry.
            if (hasItem(ingredient))
            {
                foreach (ItemCount count in Inventory)
                {
                    if (count.Ingredient == ingredient)
                    {
                        count.Count++;
                    }
                }
            }
            else
            {
                Inventory.Add(new ItemCount { Ingredient = ingredient, Count = 1 });
            }
        }
    }

    /// <summary>
    /// Matches entries by reference to the ingredient asset, the same comparison Pickup uses when
    /// it increments.
    /// </summary>
    bool hasItem(IngredientSO ingredient)
    {
        foreach (ItemCount count in Inventory)
        {
            if (count.Ingredient == ingredient)
            {
                return true;
            }
        }

        return false;
    }
}

[System.Serializable]
public class ItemCount
{
    public IngredientSO Ingredient;
    public int Count;
}
