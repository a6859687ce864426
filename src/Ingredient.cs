/// <summary>
/// Runtime ingredient: the asset it came from plus the quality it was made at, with title and
/// description read from the asset.
/// </summary>
public class Ingredient
{
        public string Title => data.Name;
        public string Description => data.Description;
        public float Quality { get; private set; }
        
        public IngredientSO data { get; private set; }     

        
        public Ingredient(IngredientSO data, float quality)
        {
            this.data = data;
            Quality = quality;
        }
}
