/*
 * Checks the player test scene: movement, jumping with coyote time, collecting by key, the
 * inventory's counting, and the test keys for speed and scenes. The small Coin collectable checks
 * that the inventory skips anything that is not an ingredient.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTestTests : GameTest
{
    class Coin : ICollectable
    {
        public Vector3 GetPosition() => Vector3.zero;
        public void BeCollected() { }
    }

    [Fact]
    public void Player_moves_normalised_turns_and_jumps_within_coyote_time_under_gravity()
    {
        Run("scene 2", "key Space");
        var player = Find("Player");
        var body = player.GetComponent<Rigidbody>();
        // The first press comes while the player is still falling, so it does not jump.
        Assert.True(body.linearVelocity.y < 0);
        Run("wait 0.2", "key Space");
        Assert.Equal(6, body.linearVelocity.y, 3);
        Run("wait 0.1");
        // Gravity takes the jump's upward velocity of 6 down to 4 in 0.1 seconds.
        Assert.Equal(4, body.linearVelocity.y, 3);

        var ground = Find("Ground");
        ground.SetActive(false);
        Run("wait 0.04", "key Space");
        // A press 0.04 seconds after the ground vanishes still jumps; 0.2 seconds later a press no
        // longer does, and the velocity only keeps falling.
        Assert.Equal(6, body.linearVelocity.y, 3);
        Run("wait 0.2", "key Space");
        Assert.Equal(6 - 11 * 0.4f, body.linearVelocity.y, 3);

        Run("axis Horizontal 1", "axis Vertical 1", "wait 1");
        // A speed of 5 along the normalised diagonal gives 5 / √2 ≈ 3.5355 on both x and z.
        Assert.Equal(3.5355f, player.transform.position.x, 3);
        Assert.Equal(3.5355f, player.transform.position.z, 3);
        var facing = Quaternion.LookRotation(new Vector3(1, 0, 1));
        Assert.Equal(facing.y, player.transform.rotation.y, 3);
        Assert.Equal(facing.w, player.transform.rotation.w, 3);
    }

    [Fact]
    public void E_collects_the_nearest_collectable_in_reach_into_the_inventory()
    {
        Run("scene 2", "key E");
        var inventory = Get<PlayerInventory>("Player").Inventory;
        Assert.Empty(inventory);
        Run("touch Player Lettuce", "touch Player Tomato", "key E");
        Assert.Null(Find("Tomato"));
        // One press collects only the tomato and stores it with a count of 1.
        Assert.Equal((game.Tomato, 1), (inventory[0].Ingredient, inventory[0].Count));

        Run("leave Player Lettuce", "key E");
        Assert.NotNull(Find("Lettuce"));
        Assert.Single(inventory);
    }

    [Fact]
    public void Inventory_counts_each_ingredient_once_and_ignores_other_collectables()
    {
        var inventory = Build<PlayerInventory>();
        var tomato = Build<IngredientCollectable>("_ingredientData", game.Tomato);
        inventory.Pickup(tomato);
        inventory.Pickup(tomato);
        inventory.Pickup(Build<IngredientCollectable>("_ingredientData", game.Lettuce));
        inventory.Pickup(new Coin());
        // The same collectable picked up twice counts 2, entries keep the order of their first
        // pickup, and the coin adds nothing.
        Assert.Equal(new[] { (game.Tomato, 2), (game.Lettuce, 1) }, inventory.Inventory.Select(item => (item.Ingredient, item.Count)));
    }

    [Fact]
    public void Test_keys_load_scenes_and_set_the_speed()
    {
        Run("scene 2");
        foreach (var (key, speed) in new[] { ("Alpha1", 0.5f), ("Alpha2", 1f), ("Alpha3", 2f), ("Alpha4", 4f), ("Alpha5", 8f) })
        {
            Run("key " + key);
            Assert.Equal(speed, Time.timeScale);
        }
        foreach (var (key, scene) in new[] { ("F1", 0), ("F2", 1), ("F3", 2), ("C", 0), ("H", 1) })
        {
            Run("scene 2", "key " + key);
            Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
        }
        // Loading scenes does not reset the speed, which is still 8.
        Assert.Equal(8, Time.timeScale);

        Run("scene 2");
        // F4 asks for build index 3, which logs an error and leaves the scene as it was; Escape
        // then returns to the menu at normal speed.
        Assert.Contains("Error: Scene with build index 3", Output(() => Run("key F4")));
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Run("key Escape");
        Assert.Equal((0, 1f), (SceneManager.GetActiveScene().buildIndex, Time.timeScale));
    }
}
