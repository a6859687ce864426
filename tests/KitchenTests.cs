/*
 * Exercises the kitchen scene: the heat meter and its bands, the cook's ingredient picker,
 * preparing ingredients onto the table, plating them into dishes, serving dishes, the hover
 * outline and dragging. Most tests load scene 1 and act through commands, and some call components
 * directly to reach edge cases. Plate chains a whole round from opening the picker to a finished
 * dish, and defeats tallies onPlayerDefeated while it is subscribed.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class KitchenTests : GameTest
{
    static int defeats;

    static void Defeated() => defeats++;

    /// <summary>The cook prepares what the picker's buttons hold, then both are dropped on the plate.</summary>
    static void Plate(string first, string second) => Run("click Cook", $"trigger FoodSelector {first}/OnClick",
        $"trigger FoodSelector {second}/OnClick", "wait 2.1", "drag Ingredient(Clone) Plate", "drag Ingredient(Clone)#2 Plate", "wait 0.2");

    [Fact]
    public void Heat_starts_at_the_initial_value_follows_dishes_and_the_bar_and_F1_pins_it()
    {
        Run("scene 1");
        var meter = Get<HeatMeter>("HeatMeter");
        // The scene starts the meter at 50, inside the perfect simmer band, and mirrors the value
        // to the heat bar.
        Assert.Equal(50, meter.currentMeter);
        Assert.Equal(HeatMeterState.PERFECT_SIMMER, HeatMeter.State);
        Assert.Equal(50f, View("HeatBar", "Heat"));

        // 50 plus 15 gives 65, past the heated bound of 60; 65 minus 60 then gives 5, which is
        // under 10 and so freezing.
        GameplayEvents.AddHeat(15);
        Assert.Equal(HeatMeterState.HEATED, HeatMeter.State);
        Assert.Equal(65f, View("HeatBar", "Heat"));
        GameplayEvents.ReduceHeat(60);
        Assert.Equal(HeatMeterState.FREEZING, HeatMeter.State);
        Assert.Equal(5f, View("HeatBar", "Heat"));

        // F1 toggles a pin: while it is on, added heat leaves the meter at 50; once it is toggled
        // off, the same 30 lifts the meter to 80.
        Run("key F1");
        GameplayEvents.AddHeat(30);
        Run("wait 0.02");
        Assert.Equal(50, meter.currentMeter);
        Run("key F1");
        GameplayEvents.AddHeat(30);
        Run("wait 0.02");
        Assert.Equal(80, meter.currentMeter);
    }

    [Fact]
    public void Heat_bands_hold_their_bounds_and_both_ends_clamp_and_defeat()
    {
        Run("scene 1");
        var meter = Get<HeatMeter>("HeatMeter");
        // Each band is checked at its lower bound and just under the next bound, so a moved
        // boundary fails here.
        var bands = new (float heat, HeatMeterState state)[]
        {
            (0, HeatMeterState.FREEZING), (9.9f, HeatMeterState.FREEZING), (10, HeatMeterState.COOL), (39.9f, HeatMeterState.COOL),
            (40, HeatMeterState.PERFECT_SIMMER), (59.9f, HeatMeterState.PERFECT_SIMMER), (60, HeatMeterState.HEATED),
            (89.9f, HeatMeterState.HEATED), (90, HeatMeterState.BURNING), (99.9f, HeatMeterState.BURNING), (100, HeatMeterState.BURNING)
        };
        foreach (var (heat, state) in bands)
        {
            meter.currentMeter = heat;
            meter.UpdateHeatMeter();
            Assert.Equal(state, HeatMeter.State);
        }

        GameplayEvents.onPlayerDefeated += Defeated;
        defeats = 0;
        meter.currentMeter = 50;
        // Reaching exactly 100 does not defeat; one more point clamps the meter at 100 and defeats
        // once.
        GameplayEvents.AddHeat(50);
        Assert.Equal(0, defeats);
        GameplayEvents.AddHeat(1);
        Assert.Equal((100, 1), (meter.currentMeter, defeats));
        // Likewise 0 is reached without a defeat, and going below it clamps the meter to 0 and
        // defeats a second time.
        GameplayEvents.ReduceHeat(100);
        Assert.Equal(1, defeats);
        GameplayEvents.ReduceHeat(0.5f);
        GameplayEvents.onPlayerDefeated -= Defeated;
        Assert.Equal((0, 2), (meter.currentMeter, defeats));
        Assert.Equal(HeatMeterState.FREEZING, HeatMeter.State);
    }

    [Fact]
    public void Clicking_the_cook_moves_fills_and_opens_the_picker()
    {
        Run("scene 1", "click Cook");
        // Opening the picker moves it onto the cook's anchor and fills its buttons.
        Assert.Equal(Find("CookAnchor").transform.position, Find("FoodSelector").transform.position);
        Assert.Equal(true, View("FoodSelector", "Mirror"));
        // Four ingredients leave button 3 blank, and each filled button takes its ingredient's
        // name and colour.
        Assert.Equal(new[] { "Lettuce", "Tomato", "", "Beef", "Pasta" }, Enumerable.Range(1, 5).Select(i => View("FoodSelector", $"Btn{i}/Text")));
        Assert.Equal(game.Beef.Color, View("FoodSelector", "Btn4/Color"));
        Assert.Equal(true, View("FoodSelector", "Open"));

        Get<FoodSelectorController>("FoodSelector").ToggleOpen();
        Assert.Equal(false, View("FoodSelector", "Open"));
    }

    [Fact]
    public void Picker_lays_out_one_to_five_ingredients_and_empties_what_it_does_not_fill()
    {
        Run("scene 1");
        var ingredients = Get<Cook>("Cook").GetIngredients();
        var layouts = new[]
        {
            new[] { "", "", "Lettuce", "", "" },
            new[] { "", "Lettuce", "", "Tomato", "" },
            new[] { "", "Tomato", "Lettuce", "Beef", "" },
            new[] { "Lettuce", "Tomato", "", "Beef", "Pasta" },
            new[] { "Lettuce", "Tomato", "Beef", "Pasta", "Lettuce" }
        };
        // Counting down means each click lays out fewer ingredients over a fuller layout, so any
        // button it does not fill must be emptied.
        for (var count = 5; count > 0; count--)
        {
            ingredients.Clear();
            ingredients.AddRange(new[] { game.Lettuce, game.Tomato, game.Beef, game.Pasta, game.Lettuce }.Take(count));
            Run("click Cook");
            Assert.Equal(layouts[count - 1], Enumerable.Range(1, 5).Select(i => View("FoodSelector", $"Btn{i}/Text")));
        }
        // After the last round only button 3 holds an ingredient, so clicking button 1 prepares
        // nothing.
        Run("trigger FoodSelector Btn1/OnClick", "wait 2.1");
        Assert.Null(Find("Ingredient(Clone)"));

        Find("CookAnchor").transform.position = new Vector3(-4, 2, 0);
        Run("click Cook");
        Assert.Equal(false, View("FoodSelector", "Mirror"));
    }

    [Fact]
    public void The_selected_cook_prepares_a_picked_ingredient_onto_the_table()
    {
        // Preparing takes between 0.9 and 1.1 seconds: nothing exists at 0.9 seconds, and the
        // ingredient exists at 1.1.
        Run("scene 1", "click Cook", "trigger FoodSelector Btn1/OnClick", "wait 0.9");
        Assert.Null(Find("Ingredient(Clone)"));
        Run("wait 0.2");
        var view = Get<IngredientView>("Ingredient(Clone)");
        Assert.Same(game.Lettuce, view.ingredient.data);
        Assert.Equal(1, view.ingredient.Quality);
        // The prepared ingredient has quality 1 and lands on one of the two table anchors.
        Assert.Contains(view.transform.position, new[] { Find("TableAnchor1").transform.position, Find("TableAnchor2").transform.position });
    }

    [Fact]
    public void Cooking_ignores_empty_buttons_and_unselected_cooks_warns_without_a_prefab_and_lets_a_timer_start_one()
    {
        // Button 3 is blank, so nothing cooks; with no cook selected, button 1 is ignored too.
        Run("scene 1", "click Cook", "trigger FoodSelector Btn3/OnClick");
        FoodSelectorController.currentCook = null;
        Run("trigger FoodSelector Btn1/OnClick", "wait 2.1");
        Assert.Null(Find("Ingredient(Clone)"));

        var salt = ScriptableObject.CreateInstance<IngredientSO>();
        Game.Set(salt, "_name", "Salt");
        // An ingredient without a prefab only logs a warning when it is done.
        Assert.Contains("Warning: Prefab for Salt is null", Output(() => GameplayEvents.IngredientDone(salt, 1)));

        var done = 0;
        // A timer created inside another timer's callback still runs, exactly once, and nothing
        // logs an error.
        new Timer(0.1f, () => new Timer(0.1f, () => done++).SetSpeedModifier(1)).SetSpeedModifier(1);
        Assert.DoesNotContain("Error", Output(() => Run("wait 0.3")));
        Assert.Equal(1, done);
    }

    [Fact]
    public void Ingredients_dropped_on_the_plate_glide_there_and_become_their_recipe()
    {
        Run("scene 1", "click Cook", "trigger FoodSelector Btn2/OnClick", "trigger FoodSelector Btn1/OnClick", "wait 1.1");
        var tomato = Get<IngredientView>("Ingredient(Clone)");
        tomato.ingredient = new Ingredient(game.Tomato, 0.8f);
        var plater = Get<Plater>("Plate");

        // A drop away from the plate leaves the plate empty and hands the body back to physics.
        Run("drag Ingredient(Clone) TableAnchor2");
        Assert.Null(plater.currentFood);
        Assert.False(tomato.GetComponent<Rigidbody>().isKinematic);

        // A drop on the plate takes the ingredient and glides it toward the plate, so it is
        // partway down after 0.04 seconds.
        Run("drag Ingredient(Clone) Plate", "wait 0.04");
        Assert.Same(tomato, plater.currentFood);
        Assert.InRange(tomato.transform.position.y, -2.9f, -2.6f);
        var lettuce = All<IngredientView>().Single(v => v != tomato);
        lettuce.ingredient = new Ingredient(game.Lettuce, 0.4f);
        Run("drag Ingredient(Clone)#2 Plate");
        // Clearing the plate while the second ingredient glides must not cause errors, and that
        // ingredient still becomes the plate's food.
        plater.SetFood(null);
        Assert.DoesNotContain("Error", Output(() => Run("wait 0.2")));
        Assert.Same(lettuce, plater.currentFood);
        // Dropping the tomato onto the plated lettuce combines both into a dish and removes the
        // ingredients.
        Run("drag Ingredient(Clone) Plate", "wait 0.2");

        var dish = Get<RecipeView>("Dish(Clone)");
        Assert.Equal(("Salad", FoodType.Salad), (dish.recipe.Title, dish.recipe.type));
        // The dish averages its ingredients' qualities: (0.8 + 0.4) / 2 = 0.6.
        Assert.Equal(0.6f, dish.recipe.Quality, 4);
        Assert.Null(Find("Ingredient(Clone)"));
        // The salad leaves the meter at 35, down from the starting 50.
        Assert.Equal(35, Get<HeatMeter>("HeatMeter").currentMeter);
    }

    [Fact]
    public void Recipe_lookup_sorts_by_id_and_gives_the_bad_recipe_for_one_ingredient_same_names_or_unknown_pairs()
    {
        RecipeSO Lookup(params IngredientSO[] ingredients) =>
            game.Recipes.GetRecipeByIngredients(ingredients.Select(i => new Ingredient(i, 1)).ToList());
        var twin = ScriptableObject.CreateInstance<IngredientSO>();
        // The twin shares Beef's name but carries its own id, to test a pair with the same names.
        Game.Set(twin, "_name", "Beef", "_id", "0");

        // Tomato before Lettuce still finds Salad, because the lookup sorts by id first.
        Assert.Equal("Salad", Lookup(game.Tomato, game.Lettuce).Name);
        Assert.Equal("Bolognese", Lookup(game.Pasta, game.Beef).Name);
        Assert.Equal("Burnt Mess", Lookup(game.Beef, twin).Name);
        Assert.Equal("Burnt Mess", Lookup(game.Tomato, game.Pasta).Name);
        Assert.Equal("Burnt Mess", Lookup(game.Tomato).Name);
        // No ingredients at all give null rather than the bad recipe.
        Assert.Null(Lookup());
    }

    [Fact]
    public void A_hovered_dish_shows_its_tooltip_and_dropped_on_an_enemy_is_served()
    {
        Run("scene 1", "click StartEvening");
        // Beef and pasta plate into a Bolognese, which lifts the meter from 50 to 70.
        Plate("Btn4", "Btn5");
        Assert.Equal(70, Get<HeatMeter>("HeatMeter").currentMeter);
        Run("mouse 1500 900", "pointer enter Dish(Clone)");
        var panel = Find("TooltipPanel");
        Assert.True(panel.activeSelf);
        // The tooltip sits 200 to the right of and 100 above the mouse at 1500, 900.
        Assert.Equal(new Vector3(1700, 1000, 0), panel.transform.position);
        Assert.Equal("Bolognese (Pasta)", Get<TMP_Text>("TooltipTitle").text);
        Assert.Equal("Finished plate of Pasta flavor.", Get<TMP_Text>("TooltipDescription").text);
        Run("pointer exit Dish(Clone)");
        Assert.False(panel.activeSelf);

        // Dropped on a table anchor the dish stays; dropped on the goblin it is consumed and its
        // tooltip hides, yet one Bolognese does not make the goblin leave.
        Run("drag Dish(Clone) TableAnchor1");
        Assert.NotNull(Find("Dish(Clone)"));
        var goblin = Find("Goblin(Clone)");
        Run("pointer enter Dish(Clone)", "drag Dish(Clone) Goblin(Clone)");
        Assert.Null(Find("Dish(Clone)"));
        Assert.False(panel.activeSelf);
        Assert.True(goblin);

        // With the tree's second perk unlocked, another Bolognese is enough for the goblin to
        // leave.
        game.CookTree.Perks[1].Unlock();
        Plate("Btn4", "Btn5");
        Run("drag Dish(Clone) Goblin(Clone)");
        Assert.False(goblin);
    }

    [Fact]
    public void Hovering_outlines_the_cook_unless_disabled_or_locked()
    {
        Run("scene 1", "pointer enter Cook");
        var material = Get<Renderer>("Cook").materials[0];
        // The outline is read from the _IsSelected float of the cook's first material: 1 means on
        // and 0 means off.
        var selected = Shader.PropertyToID("_IsSelected");
        var highlightable = Get<Highlightable>("Cook");
        Assert.Equal(1, material.GetFloat(selected));
        Run("pointer exit Cook");
        Assert.Equal(0, material.GetFloat(selected));

        Run("pointer enter Cook");
        // Disabling the highlight clears an outline that is showing and blocks later hovers.
        highlightable.SetCanHighlight(false);
        Assert.Equal(0, material.GetFloat(selected));
        Run("pointer enter Cook");
        Assert.Equal(0, material.GetFloat(selected));

        highlightable.SetCanHighlight(true);
        Run("pointer enter Cook");
        // A locked highlight keeps the outline on when the pointer leaves.
        highlightable.SetLocked(true);
        Run("pointer exit Cook");
        Assert.Equal(1, material.GetFloat(selected));
    }

    [Fact]
    public void Dragging_holds_the_body_kinematic_at_the_mouse_and_raises_its_events()
    {
        Run("scene 1");
        var view = UnityEngine.Object.Instantiate(game.Lettuce.Prefab, new Vector3(-4, -2, 0), Quaternion.identity);
        Run("wait 0.02");
        var draggable = view.GetComponent<Draggable>();
        var body = view.GetComponent<Rigidbody>();
        int started = 0, ended = 0;
        draggable.onDragStart.AddListener(() => started++);
        draggable.onDragEnd.AddListener(() => ended++);

        // Dragging holds the body kinematic and raises onDragStart and onDragEnd once each.
        draggable.OnBeginDrag(new PointerEventData());
        Assert.True(body.isKinematic);
        Assert.Equal(1, started);
        Host.SetMouse(new Vector3(1160, 340, 0));
        draggable.OnDrag(new PointerEventData());
        // The mouse at 1160, 340 maps to the world point 2, -2, 0, which is where the dragged view
        // is placed.
        Assert.Equal(new Vector3(2, -2, 0), view.transform.position);
        draggable.OnEndDrag(new PointerEventData());
        Assert.False(body.isKinematic);
        Assert.Equal(1, ended);
    }
}
