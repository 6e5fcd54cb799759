using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the Editor does when a scene or prefab is put together: objects, components and the
/// fields set in the Inspector, private serialized ones too.
/// </summary>
public static class Build
{
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(this GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Sets a field as the Inspector would, whatever its access.
    /// </summary>
    public static T Set<T>(this T target, string field, object value)
    {
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                info.SetValue(target, value);
                return target;
            }
        }
        throw new System.MissingFieldException(target.GetType().Name, field);
    }

    public static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Obj(name, parent).Add<Text>();
        label.text = text;
        return label;
    }

    public static Button Btn(string name, GameObject parent, string label = null, bool active = true)
    {
        var go = Obj(name, parent, active: active);
        go.Add<Image>();
        var button = go.Add<Button>();
        if (label != null)
        {
            Label("Text", go, label);
        }
        return button;
    }

    /// <summary>
    /// A button whose click the scene wires to a method, as a persistent listener.
    /// </summary>
    public static Button Btn(string name, GameObject parent, UnityEngine.Object target, string method, object argument = null)
    {
        var button = Btn(name, parent, name);
        if (argument == null)
        {
            button.onClick.AddPersistentListener(target, method);
        }
        else
        {
            button.onClick.AddPersistentListener(target, method, argument);
        }
        return button;
    }

    public static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger = false)
    {
        var box = go.Add<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    public static RectTransform Rect(string name, GameObject parent)
    {
        return Obj(name, parent).Add<RectTransform>();
    }
}
