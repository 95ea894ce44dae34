using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static System.Console;

// The host's part: loads scene 0, runs the frames and presses the buttons as a player would.
public static class Program
{
    static float magazine, health;

    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    public static void Main()
    {
        Random.InitState(7);
        Application.quitting += () => WriteLine("the game quit");
        SceneManager.sceneLoaded += Scenes.Build;
        SceneManager.sceneLoaded += (scene, mode) => Loaded(scene.buildIndex);
        SceneManager.LoadScene(0);
        Engine.Tick();
        WriteLine("press Play");
        Find<MainMenu>().NextLevel();
        Engine.Run(1.5f);
        WriteLine("hold Fire1");
        Input.Hold("Fire1", true);
        for (int second = 0; second < 20; second++)
        {
            Engine.Run(1);
            var cubes = Find<CubeSpawner>().transform;
            WriteLine($"{Time.time:0.00}s: platforms {Enumerable.Range(0, cubes.childCount).Count(i => cubes.GetChild(i).gameObject.activeSelf)}, " +
                $"enemies {Object.FindObjectsOfType<Enemy>().Length}, magazine {magazine}, health {health:0.00}, " +
                $"bar {Find<HealthBar>().GetComponent<Image>().fillAmount:0.00}, music {Find<GameManager>().GetComponent<AudioSource>().clip.name}");
        }
        WriteLine("drop the Player into GOD");
        GameObject.Find("Player").transform.position = GameObject.Find("GOD").transform.position;
        Engine.Run(1);
        WriteLine("move the Player into EndTrigger");
        GameObject.Find("Player").transform.position = GameObject.Find("EndTrigger").transform.position;
        Engine.Run(2);
        WriteLine("press Quit");
        Find<endgame>().Quit_The_Game();
    }

    static void Loaded(int scene)
    {
        WriteLine($"{Time.time:0.00}s: scene {scene} loaded");
        if (scene != 1) return;
        Find<Weapon>().bulletCountChannelSO.OnEventRaised += value => magazine = value;
        Find<PlayerData>().healthChannelSO.OnEventRaised += value => health = value;
    }
}
