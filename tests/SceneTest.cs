using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in a new scene, as the local player 1, and builds its objects the way the example does.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.LoadScene();
        PhotonNetwork.player.ID = 1;
    }

    protected static void Run(float seconds, float step = 0.1f)
    {
        for (float t = 0; t < seconds - 0.001f; t += step) Engine.RunFrame(step);
    }

    protected static GameObject Obj(string tag) => new GameObject(tag) { tag = tag };

    protected static GameObject Hidden()
    {
        var g = new GameObject("hidden");
        g.SetActive(false);
        return g;
    }

    protected static Text Label(string text)
    {
        var label = new GameObject("label").AddComponent<Text>();
        label.text = text;
        return label;
    }

    protected static T Copy<T>() where T : Component, new() => Engine.Detached("copy").AddComponent<T>();

    protected static Collider2D Col(GameObject g) => g.GetComponent<Collider2D>() ?? g.AddComponent<CircleCollider2D>();

    protected static void Send(Component to, string message, GameObject other) => to.gameObject.SendMessage(message, Col(other));

    protected static HP Player(int ownerId, float hp = 100, int armor = 0)
    {
        var g = Obj("PlayerGame");
        g.AddComponent<PhotonView>().ownerId = ownerId;
        var h = g.AddComponent<HP>();
        h._HP = hp;
        h.Armor = armor;
        return h;
    }

    /// <summary>The camera with the hero, handed the given player by its SaveVariables.</summary>
    protected static ControllerHero Hero(HP player)
    {
        var hero = Obj("NewCam").AddComponent<ControllerHero>();
        player.gameObject.AddComponent<SaveVariables>();
        return hero;
    }

    protected static Strela Arrow(string tag, int ownerId)
    {
        var s = Obj(tag).AddComponent<Strela>();
        s.IDowner = ownerId;
        return s;
    }
}
