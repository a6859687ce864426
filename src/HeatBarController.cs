/*
 * Provides a global entry point that pushes a heat value into the Heat number of a Rive view
 * model. Awake keeps the first instance as Instance and destroys later duplicates. The number
 * binding is made once the widget reports Loaded.
 */
using Rive;
using Rive.Components;
using UnityEngine;

public class HeatBarController : MonoBehaviour
{
    public RiveWidget riveWidget;
    ViewModelInstanceNumberProperty heat;

    public static HeatBarController Instance { get; private set; }

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
    }
    void OnEnable()
    {
        riveWidget.OnWidgetStatusChanged += HandleWidgetStatusChanged;
    }

    void OnDisable()
    {
        riveWidget.OnWidgetStatusChanged -= HandleWidgetStatusChanged;
    }

    void HandleWidgetStatusChanged()
    {
        if (riveWidget.Status == WidgetStatus.Loaded)
        {
            var viewModelInstance = riveWidget.StateMachine.ViewModelInstance;
            // Get a reference to numberProperty
            heat = viewModelInstance.GetNumberProperty("Heat");

            Debug.Log(string.Format("Number value: {0}", heat.Value));
        }
    }

    public void SetHeat(float heat)
    {
        // Calls made before the widget loads are dropped rather than stored, so a value set
        // earlier never reaches the bar.
        if (this.heat != null)
        {
            this.heat.Value = heat;
        }
    }
}
