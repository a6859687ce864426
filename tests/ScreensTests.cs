/*
 * Checks the screens around play: the main menu, the pause menu with its settings screen, the game
 * over screen after a defeat, and the scoreboard that leads into the evening fight.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ScreensTests : GameTest
{
    [Fact]
    public void Main_menu_plays_the_kitchen_at_full_speed_and_exits()
    {
        Run("scene 0");
        // Time is stopped first, so the check shows that Play restores full speed.
        Time.timeScale = 0;
        Run("trigger Menu MenuScreen/PlayBtn/OnClick");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, Time.timeScale);

        Run("scene 0", "trigger Menu MenuScreen/ExitBtn/OnClick");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void Pause_menu_freezes_swaps_to_settings_resumes_and_leaves()
    {
        Run("scene 1", "key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Get<Canvas>("PauseMenu").enabled);
        Assert.Equal(true, View("PauseMenu", "PauseScreen/IsOpen"));

        Run("trigger PauseMenu PauseScreen/SettingsBtn/OnClick");
        Assert.Equal(false, View("PauseMenu", "PauseScreen/IsOpen"));
        Assert.Equal(true, View("PauseMenu", "SettingsScreen/IsOpen"));
        Run("trigger PauseMenu SettingsScreen/ExitBtn/OnClick");
        Assert.Equal(true, View("PauseMenu", "PauseScreen/IsOpen"));
        Assert.Equal(false, View("PauseMenu", "SettingsScreen/IsOpen"));

        // Resume restores speed at once, but the canvas stays on until its close ends, between 0.9
        // and 1.1 seconds later.
        Run("trigger PauseMenu PauseScreen/ResumeBtn/OnClick", "wait 0.9");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(false, View("PauseMenu", "PauseScreen/IsOpen"));
        Assert.True(Get<Canvas>("PauseMenu").enabled);
        Run("wait 0.2");
        Assert.False(Get<Canvas>("PauseMenu").enabled);

        // Escape pressed twice in a row pauses and then resumes, ending at speed 1.
        Run("key Escape", "key Escape");
        Assert.Equal(1, Time.timeScale);
        // Pausing again during the close stops that earlier close from hiding the canvas.
        Run("wait 0.5", "key Escape", "wait 0.6");
        Assert.True(Get<Canvas>("PauseMenu").enabled);

        Run("trigger PauseMenu PauseScreen/SettingsBtn/OnClick", "key Escape", "key Escape");
        // From settings, two Escapes end on the pause screen with settings closed.
        Assert.Equal(true, View("PauseMenu", "PauseScreen/IsOpen"));
        Assert.Equal(false, View("PauseMenu", "SettingsScreen/IsOpen"));

        Run("trigger PauseMenu PauseScreen/ExitBtn/OnClick");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // Leaving to the menu clears the calendar's static instance.
        Assert.Null(CalendarController.instance);
    }

    [Fact]
    public void Defeat_opens_game_over_whose_buttons_load_the_kitchen_and_the_menu()
    {
        Run("scene 1");
        Assert.False(Get<Canvas>("GameOver").enabled);
        // From the starting 50, adding 60 overshoots 100 and defeats the player.
        GameplayEvents.AddHeat(60);
        Assert.Equal(true, View("GameOver", "IsOpen"));
        Assert.True(Get<Canvas>("GameOver").enabled);

        var loads = Host.Loads;
        Run("trigger GameOver ContinueBtn/OnClick");
        // Continue reloads the kitchen; the load counter shows a load happened even though the
        // index stays 1.
        Assert.Equal(loads + 1, Host.Loads);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        Run("trigger GameOver ExitBtn/OnClick");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void Scoreboard_shows_the_results_and_continues_to_the_evening_fight()
    {
        Run("scene 1");
        Get<ScoreboardController>("Scoreboard").Open(120, 3);
        Assert.Equal(120f, View("Scoreboard", "Points"));
        Assert.Equal(3f, View("Scoreboard", "Quantity"));
        Assert.Equal(true, View("Scoreboard", "IsOpen"));
        Assert.True(Get<Canvas>("Scoreboard").enabled);

        Run("trigger Scoreboard ContinueBtn/OnClick");
        Assert.Equal(false, View("Scoreboard", "IsOpen"));
        Assert.False(Get<Canvas>("Scoreboard").enabled);
        // Continue starts the evening, which spawns two enemies.
        Assert.Equal(2, All<Enemy>().Length);
    }
}
