/*
 * Static event hub that decouples gameplay systems: each static method invokes its matching event
 * and does nothing when no one listens. The events are static and outlive scene objects, so
 * components add handlers in OnEnable and remove them in OnDisable, as EnemySpawner, HeatMeter and
 * IngredientsTable do.
 */
using System;

public static class GameplayEvents
{
    public static event Action<Cook> OnCookSelected;
    public static void CookSelected(Cook cook) => OnCookSelected?.Invoke(cook);

    
    public static event Action<IngredientSO, float> OnIngredientDone;
    public static void IngredientDone(IngredientSO ingredient, float quality) => OnIngredientDone?.Invoke(ingredient, quality);
    
    public static event Action<string,string> OnTooltipRequested;
    public static void TooltipRequested(string title,string description) => OnTooltipRequested?.Invoke(title, description);
    
    public static event Action OnTooltipClosed;
    public static void TooltipClosed() => OnTooltipClosed?.Invoke();
    
    /// <summary>
    /// Both heat events carry positive amounts; Plater negates a negative recipe heat before
    /// calling ReduceHeat.
    /// </summary>
    public static event Action<float> OnAddHeat;
    public static event Action<float> OnReduceHeat;
    public static void AddHeat(float value)=> OnAddHeat?.Invoke(value);
    public static void ReduceHeat(float value)=> OnReduceHeat?.Invoke(value);
    
    public static event Action OnSkillTreeUpdateRequested;
    public static void SkillTreeUpdateRequested() => OnSkillTreeUpdateRequested?.Invoke();
    
    public static event Action<SkillTreePerkSO> OnSkillTreePerkSelected;
    public static void SkillTreePerkSelected(SkillTreePerkSO perk) => OnSkillTreePerkSelected?.Invoke(perk);
    
    /// <summary>
    /// EnemySpawner handles this by dropping the enemy and possibly spawning a replacement.
    /// </summary>
    public static event Action<Enemy> OnEnemyDeath;
    public static void EnemyDeath(Enemy enemy) => OnEnemyDeath?.Invoke(enemy);

    public static event Action OnCombatStart;
    public static void CombatStart() => OnCombatStart?.Invoke();
    /// <summary>
    /// Raised by EnemySpawner once its pool and field are both empty.
    /// </summary>
    public static event Action OnEnemiesOver;
    public static void EnemiesOver() => OnEnemiesOver?.Invoke();
    
    public static event Action<int> OnCombatOver;
    public static void CombatOver(int xp) => OnCombatOver?.Invoke(xp);
    
    /// <summary>
    /// Raised by HeatMeter when heat goes above maxMeter or below 0.
    /// </summary>
    public static event Action onPlayerDefeated;
    public static void PlayerDefeated() => onPlayerDefeated?.Invoke();
}
