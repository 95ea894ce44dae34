// Stand-in for the Unity engine: UI, scene management, events and the object pool.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Slider : Behaviour { public float maxValue = 1, value; }
    public class Image : Behaviour { public float fillAmount = 1; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex { get; internal set; } }
    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static Scene active;
        internal static int? pending;
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        internal static void Load()
        {
            Engine.Clear();
            active.buildIndex = pending.Value;
            pending = null;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.Pool
{
    public class ObjectPool<T>(Func<T> createFunc, Action<T> actionOnGet = null, Action<T> actionOnRelease = null) where T : class
    {
        readonly Stack<T> released = new();
        int created;
        public int CountInactive => released.Count;
        public int CountActive => created - released.Count;

        public T Get()
        {
            if (!released.TryPop(out var item)) { item = createFunc(); created++; }
            actionOnGet?.Invoke(item);
            return item;
        }

        public void Release(T element)
        {
            actionOnRelease?.Invoke(element);
            released.Push(element);
        }
    }
}

namespace UnityEngine.UIElements { class Nothing { } }
namespace UnityEngine.VFX { class Nothing { } }
namespace Unity.VisualScripting { class Nothing { } }
