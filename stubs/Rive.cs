// Stand-in for the Rive Unity runtime (namespaces Rive and Rive.Components). It draws nothing: the widget
// loads a blank file, and the view model keeps what the scripts and the host set. Triggers run their
// handlers at the state machine's next advance, never inside Trigger().
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rive
{
    public class ViewModelInstance
    {
        readonly Dictionary<string, object> properties = new();

        T Get<T>(string name) where T : new()
        {
            if (!properties.TryGetValue(name, out var property)) properties[name] = property = new T();
            return (T)property;
        }

        public ViewModelInstanceStringProperty GetStringProperty(string name) => Get<ViewModelInstanceStringProperty>(name);
        public ViewModelInstanceBooleanProperty GetBooleanProperty(string name) => Get<ViewModelInstanceBooleanProperty>(name);
        public ViewModelInstanceNumberProperty GetNumberProperty(string name) => Get<ViewModelInstanceNumberProperty>(name);
        public ViewModelInstanceColorProperty GetColorProperty(string name) => Get<ViewModelInstanceColorProperty>(name);
        public ViewModelInstanceTriggerProperty GetTriggerProperty(string name) => Get<ViewModelInstanceTriggerProperty>(name);
        public ViewModelInstance GetViewModelInstanceProperty(string name) => Get<ViewModelInstance>(name);

        /// <summary>For the host: every value with its path, such as "PauseScreen/IsOpen".</summary>
        public IEnumerable<KeyValuePair<string, object>> Values(string prefix = "")
        {
            foreach (var (name, property) in properties)
            {
                if (property is ViewModelInstance nested)
                {
                    foreach (var value in nested.Values(prefix + name + "/")) yield return value;
                }
                else if (property is IValue value)
                {
                    yield return new(prefix + name, value.Boxed);
                }
            }
        }

        public object Value(string path) => Values().FirstOrDefault(p => p.Key == path).Value;

        /// <summary>For the host: fires the trigger at a path, such as "PauseScreen/ResumeBtn/OnClick".</summary>
        public void Fire(string path)
        {
            var names = path.Split('/');
            var owner = this;
            foreach (var name in names[..^1]) owner = owner.GetViewModelInstanceProperty(name);
            owner.GetTriggerProperty(names[^1]).Trigger();
        }

        internal IEnumerable<ViewModelInstanceTriggerProperty> Triggers() => properties.Values.SelectMany(p =>
            p is ViewModelInstance nested ? nested.Triggers() : p is ViewModelInstanceTriggerProperty trigger ? new[] { trigger } : Enumerable.Empty<ViewModelInstanceTriggerProperty>());
    }

    interface IValue
    {
        object Boxed { get; }
    }

    public class ViewModelInstancePrimitiveProperty<T> : IValue
    {
        public T Value { get; set; }
        object IValue.Boxed => Value;
    }

    public class ViewModelInstanceStringProperty : ViewModelInstancePrimitiveProperty<string>
    {
        public ViewModelInstanceStringProperty() => Value = "";
    }

    public class ViewModelInstanceBooleanProperty : ViewModelInstancePrimitiveProperty<bool> { }
    public class ViewModelInstanceNumberProperty : ViewModelInstancePrimitiveProperty<float> { }
    public class ViewModelInstanceColorProperty : ViewModelInstancePrimitiveProperty<Color> { }

    public class ViewModelInstanceTriggerProperty
    {
        internal bool fired;
        public event Action OnTriggered;
        public void Trigger() => fired = true;

        internal void Run()
        {
            fired = false;
            OnTriggered?.Invoke();
        }
    }

    public class StateMachine
    {
        public ViewModelInstance ViewModelInstance { get; } = new();

        /// <summary>Runs the handlers of the triggers fired since the last advance.</summary>
        public void Advance(float seconds)
        {
            foreach (var trigger in ViewModelInstance.Triggers().Where(t => t.fired).ToList()) trigger.Run();
        }
    }
}

namespace Rive.Components
{
    public enum WidgetStatus { Uninitialized, Loaded }

    public class RiveWidget : MonoBehaviour
    {
        public WidgetStatus Status { get; private set; }
        public StateMachine StateMachine { get; private set; }
        public event Action OnWidgetStatusChanged;

        void Start()
        {
            StateMachine = new StateMachine();
            Status = WidgetStatus.Loaded;
            OnWidgetStatusChanged?.Invoke();
        }

        void Update() => StateMachine.Advance(Time.deltaTime);
    }
}
