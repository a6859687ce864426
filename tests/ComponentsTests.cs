/*
 * Checks three Rive.Components types outside any scene: TimerController with a prefab carrying
 * SingleTimerController and RiveWidget, ProgressSlider, and EnemyAnimation with an Animator. Each
 * test creates the component with Build, calls its public methods, and moves time on with
 * Run("wait ..."). It then asserts on the objects that exist, the view-model values, whether the
 * slider is shown, or the triggers the animator recorded.
 */
using Rive.Components;
using UnityEngine;
using Xunit;

/// <summary>The components that no scene calls, built on the engine and used through their public calls.</summary>
public class ComponentsTests : GameTest
{
    /// <summary>
    /// Reads a value by path from the view model of the RiveWidget on the same object as the given
    /// component. The tests use it to see the duration and colour each countdown was given.
    /// </summary>
    static object View(Component timer, string path) => timer.GetComponent<RiveWidget>().StateMachine.ViewModelInstance.Value(path);

    [Fact]
    public void Queued_countdowns_spawn_at_once_run_one_after_another_and_destroy_themselves()
    {
        var prefab = new GameObject("Timer");
        // The prefab is made inactive before its components are added, so Attach does not awaken
        // them on it. The stub's Instantiate then makes each copy active.
        prefab.SetActive(false);
        Game.Set(prefab.AddComponent<SingleTimerController>(), "riveWidget", prefab.AddComponent<RiveWidget>());
        var controller = Build<TimerController>("timerPrefab", prefab);
        controller.transform.position = new Vector3(1, 2, 3);
        controller.AddToQueue(1, Color.red);
        controller.AddToQueue(0.5f, Color.green);
        // After one 0.02-second frame both queued countdowns already exist, in queue order, each
        // with its own duration and colour. The second one is also checked to sit at the
        // controller's position.
        Run("wait 0.02");
        var timers = All<SingleTimerController>();
        Assert.Equal(2, timers.Length);
        Assert.Equal(new Vector3(1, 2, 3), timers[1].transform.position);
        Assert.Equal((1f, Color.red), (View(timers[0], "Timer"), View(timers[0], "Color")));
        Assert.Equal((0.5f, Color.green), (View(timers[1], "Timer"), View(timers[1], "Color")));
        // The running countdown fires its start trigger once more, and that starts no second countdown.
        var starts = 0;
        timers[0].GetComponent<RiveWidget>().StateMachine.ViewModelInstance.GetTriggerProperty("StartTimer").OnTriggered += () => starts++;

        Run("wait 0.9");
        Assert.Equal(1, starts);
        Assert.Equal(2, All<SingleTimerController>().Length);
        // Timeline: at 0.92 seconds both timers remain. The 1-second countdown is gone by 1.12
        // seconds, while the 0.5-second one is still there. That one is gone by 1.72 seconds, so
        // it only began counting after the first had finished.
        Run("wait 0.2");
        Assert.Equal(new[] { timers[1] }, All<SingleTimerController>());
        Run("wait 0.6");
        Assert.Empty(All<SingleTimerController>());
    }

    [Fact]
    public void Progress_slider_shows_only_between_empty_and_full()
    {
        var slider = Build<ProgressSlider>();
        slider.SetProgress(0.5f);
        Assert.Equal((0.5f, true), (slider.value, slider.gameObject.activeSelf));
        // A full bar at 1 hides the slider, and 0 hides it as well. Any value in between, such as
        // 0.2, shows it again.
        slider.SetProgress(1);
        Assert.False(slider.gameObject.activeSelf);
        slider.SetProgress(0.2f);
        Assert.True(slider.gameObject.activeSelf);
        slider.SetProgress(0);
        Assert.False(slider.gameObject.activeSelf);
    }

    [Fact]
    public void Enemy_animation_starts_idle_and_sets_its_animator_triggers()
    {
        var animator = new GameObject("Body").AddComponent<Animator>();
        var animation = Build<EnemyAnimation>("animator", animator);
        // Output captures what the run prints. One frame with only the animator field set must
        // print no error.
        Assert.DoesNotContain("Error", Output(() => Run("wait 0.02")));
        animation.Attack();
        animation.Damaged();
        animation.Death();
        Assert.Equal(new[] { "Attack", "Damaged", "Death" }, animator.Triggers);
    }
}
