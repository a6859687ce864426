/*
 * Places each finished ingredient on the table. When IngredientDone fires, it spawns the
 * ingredient's prefab at a random anchor and gives the view a new Ingredient built from the asset
 * and the quality.
 */
using System.Collections.Generic;
using UnityEngine;

public class IngredientsTable : MonoBehaviour
{
    public List<Transform> anchors;

    private void OnEnable()
    {
        GameplayEvents.OnIngredientDone += OnIngredientDone;
    }

    private void OnDisable()
    {
        GameplayEvents.OnIngredientDone -= OnIngredientDone;
    }

    private void OnIngredientDone(IngredientSO ingredient, float quality)
    {
        // The integer Random.Range excludes its upper bound, so the index falls within 0..Count-1.
        var anchor = anchors[Random.Range(0, anchors.Count)];
        if (ingredient.Prefab != null)
        {
            var ingredientView = Instantiate(ingredient.Prefab, anchor.position, Quaternion.identity);
            ingredientView.ingredient = new Ingredient(ingredient, quality);
        }
        else
        {
            // Without a prefab, nothing is spawned and the finished ingredient leaves no view.
            Debug.LogWarning("Prefab for " + ingredient.Name + " is null");
        }
    }
}
