using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "RecipesMasterData", menuName = "Kitchen/Data/Recipes Master Data")]
public class RecipesMasterDataSO : ScriptableObject
{
    [SerializeField] List<RecipeSO> _recipes;
    [SerializeField] RecipeSO _badRecipe;
    public List<RecipeSO> Recipes
    {
        get
        {
            return _recipes;
        }
    }
    
    /// <summary>
    /// Sorts the ingredients and compares only the first two, so a recipe's Ingredients must be
    /// stored in the same sorted order and hold at least two entries; a single ingredient gives the
    /// bad recipe.
    /// </summary>
    public RecipeSO GetRecipeByIngredients (List<Ingredient> ingredients)
    {
        List<IngredientSO> ingredientsSO=new List<IngredientSO>();
        
        foreach (Ingredient ingredient in ingredients)
        {
            ingredientsSO.Add(ingredient.data);
        }
        // An empty list gives null rather than the bad recipe.
        if(ingredientsSO == null || ingredientsSO.Count==0)
        {
            return null;
        }
        ingredientsSO.Sort();
        // One ingredient, or two with the same name, always give the bad recipe.
        if(ingredientsSO.Count < 2 || ingredientsSO[0].Name == ingredientsSO[1].Name)
        {
            return _badRecipe;
        }
        RecipeSO recipeFound = _recipes.Find(recipe => recipe.Ingredients[0] == ingredientsSO[0] && recipe.Ingredients[1] == ingredientsSO[1]);
        if(recipeFound == null)
        {
            return _badRecipe;
        }
        return recipeFound;
    }   
    
    /// <summary>
    /// Every recipe that uses the ingredient anywhere in its list.
    /// </summary>
    public List<RecipeSO> GetRecipesByIngredient (IngredientSO ingredient)
    {
        return _recipes.FindAll(recipe => recipe.Ingredients.Contains(ingredient));
    }
}
