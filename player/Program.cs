// The host's part that Unity plays, and no more: loads the scene with NetworkManager's server address from the
// command line (default: the address in the code), runs frames in real time, types and presses what the user
// enters, and prints what changes on screen. It ends on Salir (Application.Quit) or at the end of its input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

// The code's decimals ("0,5") are written for the Spanish locale that its users have.
CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("es-ES");
var scene = new Scene(args.Length > 0 ? args[0] : null);
var lines = new BlockingCollection<string>();
new Thread(() =>
{
    for (string typed; (typed = Console.ReadLine()) != null;)
    {
        lines.Add(typed);
    }
    lines.CompleteAdding();
}) { IsBackground = true }.Start();
var shown = Player.Screen(scene);
var clock = Stopwatch.StartNew();
var last = 0.0;
while (!Engine.quitting && !lines.IsCompleted)
{
    if (lines.TryTake(out var line, 20))
    {
        var answer = Player.Enter(scene, line);
        if (answer != null)
        {
            Console.WriteLine(answer);
        }
    }
    var now = clock.Elapsed.TotalSeconds;
    Engine.Frame(now - last);
    last = now;
    var screen = Player.Screen(scene);
    foreach (var (key, text) in screen)
    {
        if (shown[key] != text)
        {
            Console.WriteLine(text);
        }
    }
    shown = screen;
}

public static class Player
{
    /// <summary>
    /// NAME=text types text into the InputField of that name; a bare method name presses the button that calls that
    /// public method of Botones or MostrarOcultar. Answers what went wrong, else null.
    /// </summary>
    public static string Enter(Scene scene, string line)
    {
        line = line.Trim();
        var equals = line.IndexOf('=');
        if (equals > 0)
        {
            if (scene.components.TryGetValue(line[..equals], out var component) && component is InputField input)
            {
                input.text = line[(equals + 1)..];
                return null;
            }
            return "no input field " + line[..equals];
        }
        foreach (MonoBehaviour behaviour in new MonoBehaviour[] { scene.botones, scene.mostrarOcultar })
        {
            var method = behaviour.GetType().GetMethod(line, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (method != null)
            {
                try
                {
                    method.Invoke(behaviour, null);
                }
                catch (TargetInvocationException e)
                {
                    return e.InnerException.ToString();
                }
                return null;
            }
        }
        return line == "" ? null : "no button calls " + line;
    }

    /// <summary>What the screen shows: each object shown or hidden, its position, and the text of a label.</summary>
    public static Dictionary<string, string> Screen(Scene scene)
    {
        var screen = new Dictionary<string, string>();
        foreach (var (name, gameObject) in scene.objects)
        {
            var position = gameObject.transform.position;
            screen[name] = name + (gameObject.activeSelf ? " shown" : " hidden");
            screen[name + ".position"] = $"{name} position ({position.x}; {position.y}; {position.z})";
            if (scene.components.TryGetValue(name, out var component) && component is Text label)
            {
                screen[name + ".text"] = name + ": " + label.text;
            }
        }
        return screen;
    }
}
