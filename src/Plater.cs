/*
 * Combines two ingredient views into a recipe. SetFood fills the first slot, and Update slides
 * that food to the anchor; a second, different food takes the finishing slot and slides in too.
 * Once the second food is within 0.1 units of the anchor, FinishPlate destroys both, asks
 * recipesMasterData for the recipe that matches the pair, spawns its prefab at the anchor with the
 * average quality, and applies the recipe's heat.
 */
using System.Collections.Generic;
using UnityEngine;

public class Plater : MonoBehaviour
{
    public Transform ingredientAnchor;
    public IngredientView currentFood, finishingFood;
    public float moveToAnchorSpeed = 5f;
    [SerializeField] private RecipesMasterDataSO recipesMasterData;

    private void Update()
    {
        // Stops moving within 0.1 units of the anchor, the same threshold that triggers plating.
        if (currentFood != null &&
            Vector3.Distance(currentFood.transform.position, ingredientAnchor.position) > 0.1f)
        {
            MoveFoodTowardsAnchor();
        }

        if (finishingFood != null)
        {
            if (Vector3.Distance(finishingFood.transform.position, ingredientAnchor.position) > 0.1f)
            {
                // MoveTowards steps at most moveToAnchorSpeed times deltaTime and never overshoots
                // the anchor.
                finishingFood.transform.position = Vector3.MoveTowards(finishingFood.transform.position, ingredientAnchor.position, moveToAnchorSpeed * Time.deltaTime);
            }
            else
            {
                // currentFood is set here: SetFood(null) hands the first slot to the second food.
                FinishPlate(currentFood, finishingFood);
            }
        }
    }
    
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(ingredientAnchor.position, 0.1f);

        if (currentFood)
        {
            Gizmos.DrawLine(currentFood.transform.position, ingredientAnchor.position);
        }

    }

    private void FinishPlate(IngredientView food1, IngredientView food2)
    {
        // Destroy takes effect at the end of the frame, so the ingredient data of both views is
        // still readable below.
        Destroy(food1.gameObject);
        Destroy(food2.gameObject);
        // Both slots are cleared first, so Update stops tracking the destroyed views.
        currentFood = null;
        finishingFood = null;
        
        List<Ingredient> ingredients = new List<Ingredient>();
        ingredients.Add(food1.ingredient);
        ingredients.Add(food2.ingredient);

        // Average of the two qualities: 0.8 and 0.4 give 0.6.
        var quality = (food1.ingredient.Quality + food2.ingredient.Quality) / 2;
        var recipeData = recipesMasterData.GetRecipeByIngredients(ingredients);
        var recipeView = Instantiate(recipeData.Prefab, ingredientAnchor.position, Quaternion.identity);
        recipeView.recipe = new Recipe(recipeData,quality,recipeData.FoodType);
        Debug.Log(recipeView.recipe);
        // Positive heat is added, and negative heat is passed as its absolute value (-15 becomes
        // ReduceHeat(15)); zero changes nothing.
        if (recipeView.recipe.Data.HeatToApplyWhenRecipeIsFinished > 0)
        {
            GameplayEvents.AddHeat(recipeView.recipe.Data.HeatToApplyWhenRecipeIsFinished);
        }
        else if (recipeView.recipe.Data.HeatToApplyWhenRecipeIsFinished < 0)
        {
            GameplayEvents.ReduceHeat(-recipeView.recipe.Data.HeatToApplyWhenRecipeIsFinished);
        }
    }

    /// <summary>
    /// Null clears the first slot, which a second food on its way then takes. The first food fills
    /// it, and a different second food starts plating.
    /// </summary>
    public void SetFood(IngredientView ingredientView)
    {
        if (ingredientView == null)
        {
            currentFood = finishingFood;
            finishingFood = null;
            return;
        }

        if (currentFood == null)
        {
            currentFood = ingredientView;
            return;
        }

        if (ingredientView != currentFood)
        {
            finishingFood = ingredientView;
        }
    }

    /// <summary>
    /// Update calls this only while the first food is more than 0.1 units from the anchor.
    /// </summary>
    public void MoveFoodTowardsAnchor()
    {
        Vector3 targetPosition = ingredientAnchor.position;
        currentFood.transform.position = Vector3.MoveTowards(currentFood.transform.position, targetPosition, moveToAnchorSpeed * Time.deltaTime);
    }
}
