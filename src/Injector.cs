using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Injector.
/// </summary>
public static class Injector {
    /// <summary>
    /// One instance per type, keyed by T as given at Bind, not by the instance's runtime type.
    /// </summary>
    static Dictionary<Type, object> _singletons = new Dictionary<Type, object>();
    
    /// <summary>
    /// Bind the specified instance.
    /// </summary>
    /// <param name="instance">Instance.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static void Bind<T> (T instance) where T : class {
        var type = typeof(T);
        // A second Bind of the same type logs a warning, then Add throws.
        if (_singletons.ContainsKey(type))
        {
            Debug.LogWarning("Injector: singleton type " + typeof(T) + " is already instantiated.");
        }
        _singletons.Add(type, instance);
    }

    /// <summary>
    /// Unbind the specified instance.
    /// </summary>
    /// <param name="instance">Instance.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static void Unbind<T> (T instance) where T : class {
        var type = typeof(T);
        if (_singletons.ContainsKey(type))
        {
            _singletons.Remove(type);
            return;
        }
        
        Debug.LogWarning("Injector: unable to unbind type " + typeof(T) + ".");
    }

    /// <summary>
    /// Resolve the specified type.
    /// </summary>
    /// <param name="type">Type.</param>
    public static object Resolve (Type type) {
        object instance;
        if (_singletons.TryGetValue(type, out instance))
        {
            return instance;
        }
        
        Debug.LogWarning("Injector: unable to resolve type " + type + ".");
        return null;
    }

    /// <summary>
    /// Resolve this instance.
    /// </summary>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static T Resolve<T>() where T : class {
        object instance;
        if (_singletons.TryGetValue(typeof(T), out instance))
        {
            return (T)instance;
        }
        
        Debug.LogWarning("Injector: unable to resolve type " + typeof(T) + ".");
        return default(T) ; 
    }
}
