/// <summary>
/// Result of cooking: pairs a recipe asset with a quality and a food type, all fixed at
/// construction, and exposes the asset's name as Title.
/// </summary>
public class Recipe
{
    public FoodType type { get; private set; }
    public float Quality { get; private set; }
    public string Title
    {
        get
        {
            return recipeData.Name;
        }
    }
    
    public RecipeSO Data
    {
        get
        {
            return recipeData;
        }
    }
    
    private readonly RecipeSO recipeData;
    
    public Recipe(RecipeSO data, float quality, FoodType type)
    {
        Quality = quality;
        this.type = type;
        recipeData = data;
    }
}
