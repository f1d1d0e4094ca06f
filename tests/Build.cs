// Test helpers: build a scene's objects as the level holds them (components set up inactive, fields set, then activated).
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Build
{
    // Set up inactive, fields set, then activated (or left switched off, as the scene holds some objects).
    public static T Make<T>(string name, Action<T> set = null, Transform parent = null, bool active = true) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent);
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        go.SetActive(active);
        return c;
    }

    // An empty object the scene holds switched off.
    public static GameObject Off(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    public static Button Button(string name, Action onClick = null)
    {
        Button b = Make<Button>(name);
        b.targetGraphic = b.gameObject.AddComponent<Image>();
        if (onClick != null) b.onClick.AddListener(() => onClick());
        return b;
    }

    public static TMP_Dropdown Dropdown(string name, params string[] options)
    {
        TMP_Dropdown d = Make<TMP_Dropdown>(name);
        d.captionText = Make<TextMeshProUGUI>(name + " Label", null, d.transform);
        d.AddOptions(new List<string>(options));
        return d;
    }

    // Gives each engine-typed field still unset an object of its own named after the field, as the scene's
    // hierarchy does: a GameObject (switched off when hidden), a fresh component, or an asset (an array
    // holds one). The game's own components are wired by hand.
    public static T Wire<T>(T c, bool hidden = true) where T : Component
    {
        foreach (FieldInfo f in c.GetType().GetFields())
        {
            Type t = f.FieldType, e = t.IsArray ? t.GetElementType() : t;
            if (f.GetValue(c) != null || e.Namespace == null || e.Assembly != typeof(GameObject).Assembly) continue;
            if (t == typeof(GameObject)) { var go = new GameObject(f.Name); go.SetActive(!hidden); f.SetValue(c, go); }
            else if (t == typeof(Transform)) f.SetValue(c, new GameObject(f.Name).transform);
            else if (t == typeof(TMP_Text)) f.SetValue(c, Make<TextMeshProUGUI>(f.Name));
            else if (typeof(Component).IsAssignableFrom(t)) f.SetValue(c, new GameObject(f.Name).AddComponent(t));
            else if (typeof(UnityEngine.Object).IsAssignableFrom(e) && e != typeof(GameObject) && !typeof(Component).IsAssignableFrom(e))
            {
                var asset = (UnityEngine.Object)Activator.CreateInstance(e);
                asset.name = f.Name;
                if (!t.IsArray) { f.SetValue(c, asset); continue; }
                Array one = Array.CreateInstance(e, 1);
                one.SetValue(asset, 0);
                f.SetValue(c, one);
            }
        }
        return c;
    }

    public static T Asset<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }
}
