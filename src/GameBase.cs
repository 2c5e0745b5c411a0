using System;
using System.Collections.Generic;

/// <summary>
/// Registry of the game framework components; each registers itself in its Awake.
/// </summary>
public static class GameBase
{
    private static readonly Dictionary<Type, GameFrameworkComponent> s_components = new Dictionary<Type, GameFrameworkComponent>();

    public static void Register(GameFrameworkComponent component)
    {
        s_components[component.GetType()] = component;
    }

    /// <summary>
    /// Returns null when no component of that type has registered.
    /// </summary>
    public static T GetComponent<T>() where T : GameFrameworkComponent
    {
        GameFrameworkComponent component;
        s_components.TryGetValue(typeof(T), out component);
        return component as T;
    }
}
