using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>Builds puzzle views as a scene holds them: parts with sprites under an inactive view.</summary>
public static class Puzzle
{
    static int placed;

    public static Sprite[] Sprites(int count)
    {
        return Enumerable.Range(0, count).Select(i => new Sprite { name = "s" + i }).ToArray();
    }

    /// <summary>A level with an inactive view opened from the main view, for puzzles that go back.</summary>
    public static GameObject View()
    {
        GameController game = World.Level();
        GameObject view = World.Make("View", null, false);
        game.SetZoom(view);
        view.SetActive(false);
        return view;
    }

    /// <summary>A part at its own place, with a SpriteRenderer showing the sprite.</summary>
    public static T Part<T>(GameObject view, Sprite sprite = null) where T : Component
    {
        GameObject go = World.Make(typeof(T).Name, view.transform);
        go.transform.position = new Vector3(++placed, placed % 3, 0);
        go.AddComponent<SpriteRenderer>().sprite = sprite;
        return go.AddComponent<T>();
    }

    public static SpriteRenderer Renderer(GameObject view, Sprite sprite = null)
    {
        return Part<Transform>(view, sprite).GetComponent<SpriteRenderer>();
    }

    public static GameObject Off()
    {
        return World.Make("Shown when solved", null, false);
    }

    public static void Set(object target, string field, object value)
    {
        FieldInfo f = null;
        for (System.Type t = target.GetType(); f == null; t = t.BaseType)
            f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        f.SetValue(target, value);
    }

    /// <summary>Counts the calls of a MethodCallback field.</summary>
    public static int[] Listen(object target, string field)
    {
        int[] calls = { 0 };
        FieldInfo f = null;
        for (System.Type t = target.GetType(); f == null; t = t.BaseType)
            f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        ((MethodCallback)f.GetValue(target)).method.AddListener(() => calls[0]++);
        return calls;
    }

    public static void Open(GameObject view)
    {
        view.SetActive(true);
        Engine.Frame();
    }
}
