// The host's part: builds a scene from the project's components on the stand-ins in stubs/ and runs its frames.
using System;
using UnityEngine;

static class Program
{
    static void Main()
    {
        new GameObject("NewCam") { tag = "NewCam" }.AddComponent<ControllerHero>();
        var player = new GameObject("Player") { tag = "PlayerGame" };
        player.AddComponent<PhotonView>().ownerId = PhotonNetwork.player.ID;
        var hp = player.AddComponent<HP>();
        hp._HP = 100;
        player.AddComponent<SaveVariables>();
        var arrow = Engine.Detached("Arrow");
        arrow.tag = "Strela1";
        arrow.AddComponent<Strela>().IDowner = 3;
        var shot = UnityEngine.Object.Instantiate(arrow, Vector3.forward, Quaternion.identity);
        Engine.RunFrame(0.02f);
        shot.SendMessage("OnTriggerEnter2D", player.AddComponent<CircleCollider2D>());
        Console.WriteLine($"Player HP after a tower's arrow: {hp._HP}");
    }
}
