using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts in an empty world with nothing saved, and builds what its scene would hold.
public abstract class WorldTest
{
    protected WorldTest()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
    }

    // A component on a new object, its unset public fields given new objects of their types.
    protected static T Build<T>(string name = null) where T : Component
    {
        T c = new GameObject(name ?? typeof(T).Name).AddComponent<T>();
        Fill(c);
        return c;
    }

    static void Fill(Component c)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            if (f.GetValue(c) != null || f.IsInitOnly) continue;
            if (t == typeof(GameObject)) f.SetValue(c, new GameObject(f.Name));
            else if (t == typeof(Transform)) f.SetValue(c, new GameObject(f.Name).transform);
            else if (typeof(Component).IsAssignableFrom(t))
            {
                Component n = new GameObject(f.Name).AddComponent(t);
                f.SetValue(c, n);
                if (n is MonoBehaviour) Fill(n);
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(t)) f.SetValue(c, Activator.CreateInstance(t));
        }
    }

    protected static GameObject Child(GameObject parent, string name)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent.transform);
        return g;
    }

    protected static bool Level_up(Animator a) => Enumerable.Range(1, 4).Any(i => a.GetBool("level_up_" + i));

    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
}
