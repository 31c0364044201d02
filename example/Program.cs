using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part in place of Unity: loads the scenes, runs the frames, takes typed commands
/// and prints what the screen shows.
/// </summary>
public static class Program
{
    public const float FRAME = 1.0f / 60.0f;
    static bool loaded;

    static Program()
    {
        Engine.sceneLoaded += name => loaded = true;
    }

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Engine.sceneLoaded += name => Console.WriteLine("== " + name);
        Engine.LoadScene("Title Scene");
        Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            switch (words.FirstOrDefault())
            {
                case "click":
                    Click(words[1]);
                    break;
                case "key":
                    Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "axis":
                    Input.SetAxis(words[1], float.Parse(words[2]));
                    break;
                case "type":
                    Scenes.Find(words[1]).GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
                    break;
                case "wait":
                    Wait(float.Parse(words[1]));
                    break;
                case "show":
                    Console.WriteLine(string.Join("\n", Show()));
                    continue;
                default:
                    Console.WriteLine("commands: click METHOD, key Space, axis Horizontal V, type NAME TEXT, wait SECONDS, show");
                    continue;
            }
            Step();
        }
    }

    // One frame. A scene loaded in it runs its first frame too, as in Unity before the player sees it.
    public static void Step()
    {
        loaded = false;
        Engine.Frame(FRAME);
        if (loaded)
        {
            Step();
        }
    }

    // What a button's On Click does: calls the public method on the scene's script that has it.
    public static void Click(string method)
    {
        foreach (MonoBehaviour script in Engine.objects.Select(o => o.GetComponent<MonoBehaviour>()))
        {
            MethodInfo info = script?.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (info != null)
            {
                info.Invoke(script, null);
                return;
            }
        }
        Console.WriteLine("no script here has " + method);
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FRAME); i++)
        {
            Step();
        }
    }

    // Each object on screen, in the order made: its name, text, sprite, slider value, and position when not zero.
    public static IEnumerable<string> Show()
    {
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            Vector3 p = o.transform.position;
            string[] words = {
                o.name,
                o.GetComponent<Text>()?.text,
                o.GetComponent<InputField>()?.text,
                o.GetComponent<Image>()?.sprite?.name,
                o.GetComponent<Slider>()?.value.ToString(),
                p.x != 0.0f || p.y != 0.0f || p.z != 0.0f ? "(" + p.x.ToString("0.#") + ", " + p.y.ToString("0.#") + ", " + p.z.ToString("0.#") + ")" : null,
            };
            yield return string.Join(" ", words.Where(w => !string.IsNullOrEmpty(w)));
        }
    }
}
