// Stand-in for the Unity editor's scene and prefab authoring: the short helpers the scene builders share.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class SceneKit
{
    static readonly Assembly Engine = typeof(UnityEngine.Object).Assembly;

    // A new object named name under parent (a GameObject, a Component or null for a root), with the given components.
    public static GameObject Make(string name, UnityEngine.Object parent, params Type[] components)
    {
        var go = new GameObject(name);
        var parentTransform = parent as Transform ?? (parent as Component)?.transform ?? (parent as GameObject)?.transform;
        if (parentTransform != null)
        {
            go.transform.SetParent(parentTransform, false);
        }
        foreach (var t in components)
        {
            go.AddComponent(t);
        }
        return go;
    }

    public static T Make<T>(string name, UnityEngine.Object parent) where T : Component
    {
        return Make(name, parent, typeof(T)).GetComponent<T>();
    }

    // A prefab asset (never woken, not in the scene) named name with the given components; add children with Make(name, prefab, ...).
    public static GameObject Prefab(string name, params Type[] components)
    {
        var go = Host.MakePrefab(new GameObject(name));
        foreach (var t in components)
        {
            go.AddComponent(t);
        }
        return go;
    }

    // Each empty serialized field of an engine type gets a blank child named after the field (assets: a blank placeholder); arrays are left to the builder.
    public static T Fill<T>(T component) where T : Component
    {
        for (var t = component.GetType(); t != null && t.Assembly != Engine; t = t.BaseType)
        {
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                var ft = f.FieldType;
                if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || ft.Assembly != Engine
                    || ft.IsAbstract || !typeof(UnityEngine.Object).IsAssignableFrom(ft) || f.GetValue(component) as UnityEngine.Object != null)
                {
                    continue;
                }
                object value;
                if (ft == typeof(GameObject))
                {
                    value = Make(f.Name, component);
                }
                else if (ft == typeof(Transform))
                {
                    value = Make(f.Name, component).transform;
                }
                else if (typeof(Component).IsAssignableFrom(ft))
                {
                    value = Make(f.Name, component, ft).GetComponent(ft);
                }
                else
                {
                    var placeholder = (UnityEngine.Object)Activator.CreateInstance(ft, true);
                    placeholder.name = f.Name;
                    value = placeholder;
                }
                f.SetValue(component, value);
            }
        }
        return component;
    }

    // go laid out over its parent (anchors 0,0 to 1,1), as a full-screen panel is in the scene.
    public static GameObject Stretch(GameObject go)
    {
        var rect = go.GetComponent<RectTransform>() ?? go.AddComponent<RectTransform>();
        rect.anchorMin = Vector2.zero;
        rect.anchorMax = new Vector2(1f, 1f);
        return go;
    }

    // A panel whose backdrop (a raycast-target Image stretched over its canvas) takes the pointer from what lies under it.
    public static GameObject Cover(GameObject go)
    {
        if (go.GetComponent<Image>() == null)
        {
            go.AddComponent<Image>();
        }
        return Stretch(go);
    }

    public static Button Click(Button button, UnityAction action)
    {
        button.onClick.AddListener(action);
        return button;
    }

    // An animator on go whose one clip (entered when go becomes active) sends method to go's components at its end.
    public static Animator EndsIn(GameObject go, string method, float length = 1f)
    {
        var animator = go.GetComponent<Animator>() ?? go.AddComponent<Animator>();
        animator.AddState("Show", length).Event(length, method);
        return animator;
    }

    // The EventSystem and the MainCamera-tagged orthographic camera each scene holds; the camera under cameraParent if given.
    public static Camera Basics(UnityEngine.Object cameraParent = null)
    {
        Make("EventSystem", null, typeof(EventSystem));
        var cam = Make<Camera>("Main Camera", cameraParent);
        cam.tag = "MainCamera";
        return cam;
    }
}
