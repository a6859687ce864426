/*
 * Inspector-edited recipe definition with read-only properties for its name, discovery flag,
 * ingredients, prefab view, food type and heat applied on finishing.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Recipe", menuName = "Kitchen/Data/Recipe")]
public class RecipeSO : ScriptableObject
{
    [SerializeField] string _name;
    [SerializeField] bool _discovered;
    [SerializeField] float heatToApplyWhenRecipeIsFinished;
    /// <summary>
    /// Recipe lookup compares these entries by position, so their order here matters.
    /// </summary>
    [SerializeField] List<IngredientSO> _ingredients;
    [SerializeField] RecipeView _prefab;
    [SerializeField] FoodType foodType;
    /// <summary>
    /// When this perk is unlocked, RecipeView clears the enemy's salad before delivering the dish.
    /// </summary>
    public SkillTreePerkSO saladPerk;
    public string Name
    {
        get
        {
            return _name;
        }
    }

    public bool Discovered
    {
        get
        {
            return _discovered;
        }
    }
    
    public List<IngredientSO> Ingredients
    {
        get
        {
            return _ingredients;
        }
    }
    
    public RecipeView Prefab
    {
        get
        {
            return _prefab;
        }
    }

    public FoodType FoodType
    {
        get
        {
            return foodType;
        }
    }

    /// <summary>
    /// Gives the enum member's name as text.
    /// </summary>
    public string FoodTypeString
    {
        get
        {
            return foodType.ToString();
        }
    }

    public float HeatToApplyWhenRecipeIsFinished
    {
        get
        {
            return heatToApplyWhenRecipeIsFinished;
        }
    }
}
