using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine, with the host building the scenes that load.
public abstract class Frames
{
    protected Frames()
    {
        Engine.Reset();
        Random.InitState(1);
        SceneManager.sceneLoaded -= Scenes.Build;
        SceneManager.sceneLoaded += Scenes.Build;
    }

    protected static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Tick();
    }

    protected static Slider HealthOf(Enemy enemy) => enemy.transform.GetChild(1).GetChild(0).GetComponent<Slider>();

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
        Assert.InRange(Vector3.Distance(expected, actual), 0, tolerance);
}
