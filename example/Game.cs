// The host example's part of the asset and scene files: the game's data assets and the scenes 0 (menu),
// 1 (kitchen) and 2 (player test), built as Unity's loader would, private serialized fields set by
// reflection.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Rive.Components;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Game
{
    public readonly IngredientSO Lettuce, Tomato, Beef, Pasta;
    public readonly SkillTreeDataSO CookTree;
    public readonly DialogSO StartDialog;
    public readonly RecipesMasterDataSO Recipes;
    public readonly EnemyListByEveningSO EnemyList;
    readonly IngredientView ingredientPrefab;

    /// <summary>A fresh play session: the engine reset, the assets made and the scenes listed.</summary>
    public Game()
    {
        Host.Reset();
        ingredientPrefab = Dragged<IngredientView>("Ingredient", 2, view => view.StopDrag);
        Lettuce = Ingredient("Lettuce", "1", 1, new Color(0.4f, 0.8f, 0.2f));
        Tomato = Ingredient("Tomato", "2", 1, new Color(0.9f, 0.1f, 0.1f));
        Beef = Ingredient("Beef", "3", 2, new Color(0.5f, 0.2f, 0.1f));
        Pasta = Ingredient("Pasta", "4", 1.5f, new Color(1, 0.9f, 0.5f));

        var third = Asset<SkillTreePerkSO>("Head Chef", "Title", "Head Chef", "Description", "Runs the whole kitchen.",
            "Cost", 2, "NextPerks", new List<SkillTreePerkSO>());
        var salad = Asset<SkillTreePerkSO>("Salad Days", "Title", "Salad Days", "Description", "Every dish served also sates a wish for salad.",
            "Cost", 1, "NextPerks", new List<SkillTreePerkSO> { third });
        var root = Asset<SkillTreePerkSO>("Apprentice", "Title", "Apprentice", "Description", "Where every cook starts.",
            "Cost", 0, "NextPerks", new List<SkillTreePerkSO> { salad }, "Unlocked", true);
        CookTree = Asset<SkillTreeDataSO>("Cook Tree", "Perks", new List<SkillTreePerkSO> { root, salad, third }, "perkPoints", 1);

        var dish = Dragged<RecipeView>("Dish", 0, view => view.StopDrag);
        RecipeSO Recipe(string name, FoodType type, float heat, params IngredientSO[] ingredients) => Asset<RecipeSO>(name,
            "_name", name, "heatToApplyWhenRecipeIsFinished", heat, "_ingredients", ingredients.ToList(), "_prefab", dish,
            "foodType", type, "saladPerk", salad);
        Recipes = Asset<RecipesMasterDataSO>("Recipes", "_recipes", new List<RecipeSO>
        {
            Recipe("Salad", FoodType.Salad, -15, Lettuce, Tomato),
            Recipe("Burger", FoodType.RedMeat, 10, Lettuce, Beef),
            Recipe("Bolognese", FoodType.Pasta, 20, Beef, Pasta)
        }, "_badRecipe", Recipe("Burnt Mess", FoodType.Sweets, 30));

        var goblin = Enemy("Goblin", FoodType.Salad, FoodType.Pasta);
        var troll = Enemy("Troll", FoodType.RedMeat);
        var firstDay = new Date(3, 5, 2001);
        EnemyList = Asset<EnemyListByEveningSO>("Enemy List", "dayDataSO", Asset<DayDataSO>("Day", "CurrentDay", firstDay));
        EnemyList.dayAndEnemiesList.Add(new DayAndEnemies
        {
            day = firstDay,
            enemySpawnList = Asset<EnemySpawnListSO>("Tonight", "Enemies", new List<Enemy> { goblin, troll, goblin }, "MaxEnemiesInFight", 2)
        });

        var more = Asset<DialogSO>("More", "textLines", new[] { "We cook for whoever comes at night.", "Keep the stove in check." },
            "choices", new DialogChoice[0]);
        StartDialog = Asset<DialogSO>("Start", "textLines", new[] { "Welcome to the kitchen.", "The stove is hot.", "What now?" },
            "choices", new[] { new DialogChoice("Tell me more", more), new DialogChoice("Back to work", null) });

        Host.Scenes[0] = () => Widget<MenuController>("Menu");
        Host.Scenes[1] = Kitchen;
        Host.Scenes[2] = PlayerTest;
    }

    void Kitchen()
    {
        MainCamera();
        Make("Timers").AddComponent<TimerSystem>();
        Widget<HeatBarController>("HeatBar");
        var heat = Make("HeatMeter").AddComponent<HeatMeter>();
        heat.initialMeter = 50;
        heat.maxMeter = 100;
        Widget<GameOverController>("GameOver", true);
        Widget<PauseMenuController>("PauseMenu", true);
        var scoreboard = Widget<ScoreboardController>("Scoreboard", true);
        scoreboard.sceneChanger = scoreboard.gameObject.AddComponent<ChangeScene>();
        var calendar = Make("Calendar");
        calendar.AddComponent<CalendarController>();
        Set(Make("DayManager").AddComponent<DayManager>(), "enemyList", EnemyList, "enemySpawner", Make("EnemySpawner").AddComponent<EnemySpawner>());

        var picker = Widget<FoodSelectorController>("FoodSelector");
        var cookObject = Make("Cook", new Vector3(4, 0, 0));
        cookObject.AddComponent<Collider>();
        var cook = cookObject.AddComponent<Cook>();
        cook.cookIngredientsWindowAnchor = Make("CookAnchor", new Vector3(4, 2, 0)).transform;
        Set(cook, "ingredients", new List<IngredientSO> { Lettuce, Tomato, Beef, Pasta }, "foodSelector", picker, "Data", CookTree, "Level", 1);
        Set(cookObject.AddComponent<Highlightable>(), "highlightableRenderers", new List<Renderer> { cookObject.AddComponent<Renderer>() });
        Make("Table").AddComponent<IngredientsTable>().anchors = new List<Transform>
        {
            Make("TableAnchor1", new Vector3(-4, -2, 0)).transform,
            Make("TableAnchor2", new Vector3(-2, -2, 0)).transform
        };
        var plate = Make("Plate", new Vector3(0, -3, 0));
        plate.AddComponent<Collider>().radius = 1;
        var plater = plate.AddComponent<Plater>();
        plater.ingredientAnchor = Make("PlateAnchor", new Vector3(0, -2.5f, 0)).transform;
        Set(plater, "recipesMasterData", Recipes);
        var panel = Make("TooltipPanel");
        panel.SetActive(false);
        Set(Make("Tooltip").AddComponent<Tooltip>(), "tooltip", panel, "title", Text("TooltipTitle"), "description", Text("TooltipDescription"));

        var tree = Make("SkillTree");
        var view = tree.AddComponent<SkillTreeView>();
        view.testCook = cook;
        view.perks = CookTree.Perks.Select((perk, i) => Perk("Perk" + (i + 1), perk)).ToList();
        Set(view, "skillPointsValueText", Text("PerkPoints"), "perkTitle", Text("PerkTitle"), "perkDescription", Text("PerkDescription"),
            "cookLevel", Text("CookLevel"));
        var buttons = tree.AddComponent<SkillTreeButtons>();
        Button(Make("Unlock"), buttons.UnlockSelectedPerk);
        Button(Make("StartEvening"), buttons.StartEvening);

        var dialog = Widget<DialogController>("Dialog", true);
        dialog.canvas = dialog.GetComponent<Canvas>();
        var system = Make("DialogSystem").AddComponent<DialogSystem>();
        system.dialogText = system.gameObject.AddComponent<TMP_Text>();
        system.startDialog = StartDialog;
        Set(system, "dialogController", dialog);
        system.dialogMenu = dialog.gameObject;
        system.skillTreeMenu = tree;
        system.calendarViewUI = calendar;
        system.moreDialogIcon = Make("MoreIcon");
        Button(Make("Talk"), system.OpenMenu);
    }

    void PlayerTest()
    {
        MainCamera();
        var ground = Make("Ground", new Vector3(0, -1000.5f, 0));
        ground.layer = 8;
        ground.AddComponent<Collider>().radius = 1000;
        var player = Make("Player");
        player.AddComponent<Rigidbody>();
        Set(player.AddComponent<PlayerMovement>(), "speed", 5f, "rotationSpeed", 10f, "jumpForce", 6f, "gravity", 20f, "groundLayer", (LayerMask)(1 << 8));
        Set(player.AddComponent<PlayerItemCollector>(), "inventory", player.AddComponent<PlayerInventory>());
        foreach (var (ingredient, x) in new[] { (Tomato, 1f), (Lettuce, -2f) })
        {
            var collectable = Make(ingredient.Name, new Vector3(x, 0, 0));
            collectable.AddComponent<Collider>();
            Set(collectable.AddComponent<IngredientCollectable>(), "_ingredientData", ingredient);
        }
        var testReset = Make("TestReset");
        testReset.AddComponent<TestReset>();
        testReset.AddComponent<SceneChanger>();
    }

    IngredientSO Ingredient(string name, string id, float prepTime, Color color) => Asset<IngredientSO>(name, "_name", name, "_id", id,
        "_description", "Fresh " + name.ToLower() + ".", "basePrepTime", prepTime, "prefab", ingredientPrefab, "color", color);

    static Enemy Enemy(string name, params FoodType[] desires)
    {
        var prefab = Prefab(name, 10);
        prefab.tag = "Enemy";
        prefab.AddComponent<Collider>();
        Set(prefab.AddComponent<EnemyAnimation>(), "animator", prefab.AddComponent<Animator>());
        var enemy = prefab.AddComponent<Enemy>();
        Set(enemy, "data", Asset<EnemyDataSO>(name, "Name", name, "desires", new EnemyDesires(desires.ToList())));
        return enemy;
    }

    static T Dragged<T>(string name, int layer, System.Func<T, UnityAction> onDragEnd) where T : MonoBehaviour, new()
    {
        var prefab = Prefab(name, layer);
        var view = prefab.AddComponent<T>();
        prefab.AddComponent<Rigidbody>();
        prefab.AddComponent<Collider>();
        var draggable = prefab.AddComponent<Draggable>();
        draggable.onDragStart = new UnityEvent();
        draggable.onDragEnd = new UnityEvent();
        draggable.onDragEnd.AddListener(onDragEnd(view));
        return view;
    }

    /// <summary>An inactive object kept across scene loads, as a prefab asset is.</summary>
    static GameObject Prefab(string name, int layer)
    {
        var prefab = new GameObject(name) { layer = layer };
        prefab.SetActive(false);
        Object.DontDestroyOnLoad(prefab);
        return prefab;
    }

    static void MainCamera()
    {
        var camera = Make("Main Camera", new Vector3(0, 0, -10));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
    }

    static T Widget<T>(string name, bool canvas = false) where T : MonoBehaviour, new()
    {
        var widget = Make(name);
        if (canvas) widget.AddComponent<Canvas>();
        var controller = widget.AddComponent<T>();
        Set(controller, "riveWidget", widget.AddComponent<RiveWidget>());
        return controller;
    }

    static PerkView Perk(string name, SkillTreePerkSO perk)
    {
        var icon = Make(name);
        var view = icon.AddComponent<PerkView>();
        Set(view, "PerkData", perk);
        view.Icon = icon.AddComponent<Image>();
        view.costText = icon.AddComponent<TMP_Text>();
        view.Button = Button(icon, view.Select);
        return view;
    }

    static Button Button(GameObject target, UnityAction onClick)
    {
        var button = target.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static TMP_Text Text(string name) => Make(name).AddComponent<TMP_Text>();

    static GameObject Make(string name, Vector3 position = default)
    {
        var made = new GameObject(name);
        made.transform.position = position;
        return made;
    }

    static T Asset<T>(string name, params object[] fields) where T : ScriptableObject, new()
    {
        var asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        Set(asset, fields);
        return asset;
    }

    /// <summary>Sets serialized fields by name, pairs of name and value, as Unity's loader would.</summary>
    public static void Set(object target, params object[] fields)
    {
        for (var i = 0; i < fields.Length; i += 2)
        {
            var name = (string)fields[i];
            var type = target.GetType();
            FieldInfo field = null;
            for (; field == null; type = type.BaseType)
            {
                field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        ?? type.GetField($"<{name}>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic);
            }
            field.SetValue(target, fields[i + 1]);
        }
    }
}
