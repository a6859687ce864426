// The host's typed commands: the keyboard, mouse, EventSystem and physics input that the engine would
// give, frames of 0.02 s, and what the screen shows of an object.
using System;
using System.Globalization;
using System.Linq;
using Rive.Components;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
    const float Step = 0.02f;

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            Execute(words);
        }
        catch (Exception e)
        {
            Console.WriteLine($"cannot run '{line}': {e.Message}");
        }
    }

    static void Execute(string[] words)
    {
        var rest = string.Join(' ', words[1..]);
        switch (words[0])
        {
            case "scene":
                Host.Load(int.Parse(words[1]));
                Frame();
                break;
            case "wait": Host.Run(Number(words[1])); break;
            case "key":
                Host.Press(Enum.Parse<KeyCode>(words[1]));
                Frame();
                break;
            case "axis": Host.SetAxis(words[1], Number(words[2])); break;
            case "mouse": Host.SetMouse(new Vector3(Number(words[1]), Number(words[2]), 0)); break;
            case "trigger": Act(words[1], o => o.GetComponent<RiveWidget>().StateMachine.ViewModelInstance.Fire(words[2])); break;
            case "click": Act(rest, Click); break;
            case "pointer" when words[1] == "enter":
                Act(string.Join(' ', words[2..]), o => Each<IPointerEnterHandler>(o, h => h.OnPointerEnter(new PointerEventData())));
                break;
            case "pointer" when words[1] == "exit":
                Act(string.Join(' ', words[2..]), o => Each<IPointerExitHandler>(o, h => h.OnPointerExit(new PointerEventData())));
                break;
            case "drag": Act(words[1], o => Act(words[2], target => Drag(o, target), false)); break;
            case "touch" or "leave":
                var message = words[0] == "touch" ? "OnTriggerEnter" : "OnTriggerExit";
                Act(words[1], o => Act(words[2], other => o.SendMessage(message, other.GetComponent<Collider>()), false));
                break;
            case "show": Act(rest, Show, false); break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// Acts on the first active object of that name, else an inactive one ("NAME#2" is the second),
    /// then runs a frame.
    /// </summary>
    static void Act(string name, Action<GameObject> action, bool frame = true)
    {
        var parts = name.Split('#');
        var found = Host.Objects.Where(o => o.name == parts[0]).OrderBy(o => !o.activeSelf)
            .Skip(parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0).FirstOrDefault();
        if (found == null)
        {
            Console.WriteLine("no object named " + name);
            return;
        }
        action(found);
        if (frame) Frame();
    }

    /// <summary>One frame; after a scene load one more, the new scene's first, before any input.</summary>
    static void Frame()
    {
        var loads = Host.Loads;
        Host.Frame(Step);
        if (Host.Loads != loads) Host.Frame(Step);
    }

    static void Each<T>(GameObject target, Action<T> call)
    {
        foreach (var handler in target.GetComponents<T>()) call(handler);
    }

    static void Click(GameObject target)
    {
        var button = target.GetComponent<Button>();
        if (button) button.onClick.Invoke();
        else Each<IPointerClickHandler>(target, h => h.OnPointerClick(new PointerEventData()));
    }

    /// <summary>As the EventSystem does: begin drag, the pointer moves onto the target, drag, end drag.</summary>
    static void Drag(GameObject dragged, GameObject target)
    {
        var pointer = new PointerEventData();
        Each<IBeginDragHandler>(dragged, h => h.OnBeginDrag(pointer));
        Host.SetMouse(Camera.main.WorldToScreenPoint(target.transform.position));
        Each<IDragHandler>(dragged, h => h.OnDrag(pointer));
        Each<IEndDragHandler>(dragged, h => h.OnEndDrag(pointer));
    }

    static void Show(GameObject target)
    {
        Console.WriteLine($"{target.name}: active {target.activeSelf}, position {target.transform.position}");
        var widget = target.GetComponent<RiveWidget>();
        if (widget && widget.StateMachine != null)
        {
            foreach (var (path, value) in widget.StateMachine.ViewModelInstance.Values()) Console.WriteLine($"  {path} = {value}");
        }
        var text = target.GetComponent<TMP_Text>();
        if (text) Console.WriteLine($"  text = {text.text.Replace("\n", "\\n")}");
        var image = target.GetComponent<Image>();
        if (image) Console.WriteLine($"  color = {image.color}");
        var canvas = target.GetComponent<Canvas>();
        if (canvas) Console.WriteLine($"  canvas enabled = {canvas.enabled}");
    }
}
