// The part that Unity's scene file plays, written once for the start and the tests: the three behaviours, each
// [SerializeField] filled with the scene's object of that field's name, one object per name across all three.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Scene
{
    /// <summary>The scene's objects by name; a Text or InputField of that name is a component of its object.</summary>
    public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    public readonly Dictionary<string, Component> components = new Dictionary<string, Component>();
    public readonly Botones botones;
    public readonly MostrarOcultar mostrarOcultar;
    public readonly NetworkManager networkManager;

    /// <param name="servidor">NetworkManager's server address; null keeps the one in the code.</param>
    public Scene(string servidor)
    {
        SceneManager.NewScene();
        networkManager = Add<NetworkManager>();
        botones = Add<Botones>();
        mostrarOcultar = Add<MostrarOcultar>();
        MonoBehaviour[] behaviours = { networkManager, botones, mostrarOcultar };
        foreach (var behaviour in behaviours)
        {
            foreach (var field in behaviour.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (field.IsDefined(typeof(SerializeField)))
                {
                    field.SetValue(behaviour, field.FieldType == typeof(string) ? servidor ?? field.GetValue(behaviour) : Object(field.Name, field.FieldType));
                }
            }
        }
        ((Text)components["completed"]).text = "Completado";
        ((Text)components["nocompleted"]).text = "No completado";
        foreach (var behaviour in behaviours)
        {
            Call(behaviour, "Awake");
        }
        foreach (var behaviour in behaviours)
        {
            Call(behaviour, "Start");
        }
        mostrarOcultar.ShowLogin();
    }

    T Add<T>() where T : MonoBehaviour
    {
        return (T)new GameObject(typeof(T).Name).AddComponent(typeof(T));
    }

    object Object(string name, Type type)
    {
        if (!objects.TryGetValue(name, out var gameObject))
        {
            objects[name] = gameObject = new GameObject(name);
        }
        if (type == typeof(GameObject))
        {
            return gameObject;
        }
        if (!components.TryGetValue(name, out var component))
        {
            components[name] = component = gameObject.AddComponent(type);
        }
        return component;
    }

    static void Call(MonoBehaviour behaviour, string message)
    {
        behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(behaviour, null);
    }
}
