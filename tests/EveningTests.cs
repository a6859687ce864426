/*
 * Plays the evening fight through scene commands and checks its spawning, its end event and the
 * day lookup for enemy lists. Satisfy removes an enemy on demand by delivering what its kind
 * wants, and Over counts OnEnemiesOver while it is subscribed.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class EveningTests : GameTest
{
    static int over;

    static void Over() => over++;

    static void Satisfy(Enemy enemy)
    {
        // Names starting with Goblin need Salad and Pasta, and all others need RedMeat; each
        // arrives as a quality-1 recipe with no data.
        var desires = enemy.name.StartsWith("Goblin") ? new[] { FoodType.Salad, FoodType.Pasta } : new[] { FoodType.RedMeat };
        foreach (var desire in desires) enemy.Deliver(new Recipe(null, 1, desire));
    }

    [Fact]
    public async Task The_evening_keeps_up_to_the_maximum_apart_replaces_the_dead_and_ends_when_pool_and_field_are_empty()
    {
        Run("scene 1", "click StartEvening");
        var enemies = All<Enemy>();
        Assert.Equal(2, enemies.Length);
        Assert.True(Vector3.Distance(enemies[0].transform.position, enemies[1].transform.position) >= 3);

        over = 0;
        GameplayEvents.OnEnemiesOver += Over;
        Satisfy(enemies[0]);
        Run("wait 0.02");
        Assert.False(enemies[0]);
        // The satisfied enemy is gone and one from the pool takes its place, which keeps two on
        // the field.
        Assert.Equal(2, All<Enemy>().Length);
        Assert.DoesNotContain(enemies[0], All<Enemy>());

        Satisfy(enemies[1]);
        Run("wait 0.02");
        Assert.Single(All<Enemy>());
        // With the pool spent, the field shrinks instead, and the end event waits for the last
        // enemy.
        Assert.Equal(0, over);
        Satisfy(All<Enemy>()[0]);
        Run("wait 0.02");
        GameplayEvents.OnEnemiesOver -= Over;
        Assert.Empty(All<Enemy>());
        Assert.Equal(1, over);

        // Two enemies that leave no spot 3 apart in the spawn range: the next one still spawns.
        Run("click StartEvening");
        All<Enemy>()[0].transform.position = new Vector3(-2.5f, 1.5f, 0);
        All<Enemy>()[1].transform.position = new Vector3(2.5f, 1.5f, 0);
        // The timeout turns a spawn that never finds a free spot into a failure instead of a test
        // that hangs.
        await Task.Run(() => Run("click StartEvening")).WaitAsync(TimeSpan.FromSeconds(5));
        Assert.Equal(4, All<Enemy>().Length);
    }

    [Fact]
    public void A_day_without_a_list_falls_back_to_the_first_days_enemies_and_maximum()
    {
        var list = game.EnemyList;
        Game.Set(list.dayDataSO, "CurrentDay", new Date(4, 5, 2001));
        var enemies = list.dayAndEnemiesList[0].enemySpawnList.Enemies;
        Assert.Contains("Error: No enemies found for day 4/5/2001", Output(() => Assert.Same(enemies, list.GetEnemiesForCurrentEvening())));
        Assert.Equal(2, list.GetMaxEnemiesInFight());

        // Once the first entry carries another day, the lookup returns null rather than that
        // entry's list.
        list.dayAndEnemiesList[0].day = new Date(1, 1, 2002);
        Assert.Null(list.GetEnemiesForCurrentEvening());
    }
}
