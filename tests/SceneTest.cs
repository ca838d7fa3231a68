/*
 * Base for the scene tests: its constructor reloads the scene before each test, and its static
 * helpers advance simulated time and build players, heroes, arrows, labels and hidden objects for
 * the derived tests to check. Parallel runs are off because every test drives the same static
 * Engine.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts in a new scene, as the local player 1, and builds its objects as the example does.</summary>
public abstract class SceneTest
{
    protected SceneTest() => Engine.LoadScene();

    /// <summary>
    /// Runs whole frames of step seconds; the 0.001 slack stops float drift from adding a frame, so
    /// Run(1.5f, 0.5f) runs exactly three.
    /// </summary>
    protected static void Run(float seconds, float step = 0.1f)
    {
        for (float t = 0; t < seconds - 0.001f; t += step) Engine.RunFrame(step);
    }

    protected static GameObject Hidden()
    {
        var g = Obj("hidden");
        g.SetActive(false);
        return g;
    }

    protected static Text Label(string text)
    {
        var label = Add<Text>();
        label.text = text;
        return label;
    }

    protected static T Copy<T>() where T : Component, new() => Engine.Detached("copy").AddComponent<T>();

    protected static void Send(Component to, string message, GameObject other) => Hit(to.gameObject, message, other);

    protected static HP Player(int ownerId, float hp = 100, int armor = 0)
    {
        var h = Add<HP>("PlayerGame");
        h.gameObject.AddComponent<PhotonView>().ownerId = ownerId;
        h.gameObject.AddComponent<CircleCollider2D>();
        (h._HP, h.Armor) = (hp, armor);
        return h;
    }

    protected static ControllerHero Hero(HP player)
    {
        player.gameObject.AddComponent<SaveVariables>();
        return Add<ControllerHero>("NewCam");
    }

    protected static Strela Arrow(string tag, int ownerId)
    {
        var s = Add<Strela>(tag);
        s.IDowner = ownerId;
        return s;
    }
}
