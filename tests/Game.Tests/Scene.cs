using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Scene pieces the tests build as Unity's scene holds them.
/// </summary>
static class Scene
{
    /// <summary>
    /// The child at path "a/b" (each piece made if missing, with a renderer and material as a sprite has);
    /// with no parent, the first piece is a new root object.
    /// </summary>
    public static GameObject Kid(GameObject parent, string path)
    {
        foreach (string part in path.Split('/'))
        {
            Transform t = parent?.transform.Find(part);
            if (t == null)
            {
                t = new GameObject(part, typeof(MeshRenderer)).transform;
                t.parent = parent?.transform;
                t.renderer.material.color = Color.white;
            }
            parent = t.gameObject;
        }
        return parent;
    }

    public static T Kid<T>(GameObject parent, string path) where T : Component
    {
        GameObject go = Kid(parent, path);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// Each unset public GameObject, Transform or component field of script gets a child named after
    /// the field (made by Kid), as the scene's own objects would. Of the game's scripts only MusicPlayer
    /// is added, unless gameScripts: then every one is, wired the same way. Texture lists get 7 blanks,
    /// Transform lists the field's child twice.
    /// </summary>
    public static T Wire<T>(T script, bool gameScripts = false) where T : Component
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = f.FieldType;
            if (f.GetValue(script) != null) continue;
            if (type == typeof(GameObject)) f.SetValue(script, Kid(script.gameObject, f.Name));
            else if (typeof(Component).IsAssignableFrom(type) && (type.Assembly != typeof(CutControl).Assembly || type == typeof(MusicPlayer) || gameScripts))
            {
                GameObject kid = Kid(script.gameObject, f.Name);
                Component c = kid.GetComponent(type) ?? kid.AddComponent(type);
                f.SetValue(script, c);
                if (gameScripts && c is MonoBehaviour game && type.Assembly == typeof(CutControl).Assembly) Wire(game, true);
            }
            else if (type == typeof(Texture[])) f.SetValue(script, Enumerable.Repeat<Texture>(new Texture2D(1, 1), 7).ToArray());
            else if (type == typeof(Transform[])) f.SetValue(script, new[] { Kid(script.gameObject, f.Name).transform, Kid(script.gameObject, f.Name).transform });
        }
        return script;
    }

    /// <summary>The prefab at path (named after its file) with the given children hidden, as the tips windows hold their texts.</summary>
    public static void Prefab(string path, params string[] texts)
    {
        GameObject root = new GameObject(System.IO.Path.GetFileName(path));
        foreach (string text in texts)
            Kid(root, text).SetActive(false);
        EngineHost.RegisterPrefab(path, root);
    }

    /// <summary>Drops the guide singleton, as a new run of the game would.</summary>
    public static void RestartGuide()
    {
        typeof(GuideInstance).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }
}
