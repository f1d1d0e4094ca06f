// Test helpers: build a scene's objects as the level holds them (components set up inactive, fields set, then activated).
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Build
{
    public static T Make<T>(string name, Action<T> set = null, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent);
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        go.SetActive(true);
        return c;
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

    public static T Asset<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }
}
