using UnityEngine;
using Xunit;

// The engine stand-in's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Scene pieces the tests build as Unity's scene holds them.
/// </summary>
static class Scene
{
    /// <summary>The child at path "a/b" (each piece made if missing, with a renderer as a sprite has).</summary>
    public static GameObject Kid(GameObject parent, string path)
    {
        foreach (string part in path.Split('/'))
        {
            Transform t = parent.transform.Find(part);
            if (t == null)
            {
                t = new GameObject(part, typeof(MeshRenderer)).transform;
                t.parent = parent.transform;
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
}
