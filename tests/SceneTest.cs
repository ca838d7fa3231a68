using UnityEngine;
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

    protected static Strela Arrow(string tag, int ownerId)
    {
        var s = Obj(tag).AddComponent<Strela>();
        s.IDowner = ownerId;
        return s;
    }
}
