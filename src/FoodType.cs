/// <summary>
/// Six food categories, RedMeat through Sweets, numbered zero to five by default.
/// </summary>
public enum FoodType
{
    RedMeat,
    WhiteMeat,
    Pasta,
    Salad,
    SeaFood,
    Sweets
}
