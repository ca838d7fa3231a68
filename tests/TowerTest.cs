using UnityEngine;
using Xunit;

public class TowerTest : SceneTest
{
    [Fact]
    public void TowerFiresFourArrowsAfterANonOwnerStaysOver2Point5Seconds()
    {
        var hero = Obj("NewCam").AddComponent<ControllerHero>();
        var player = Player(1);
        player.gameObject.AddComponent<SaveVariables>();
        var tower = Obj("Tower").AddComponent<Tower>();
        tower.gameObject.AddComponent<PhotonView>().ownerId = 3;
        tower.IDowner = 3;
        tower.StrelaPrefab = Engine.Detached("Strela1");
        tower.StrelaPrefab.tag = "Strela1";
        tower.StrelaPrefab.AddComponent<Strela>().Speed = 1;
        tower.spawnstrel1 = new GameObject("1");
        tower.spawnstrel2 = new GameObject("2");
        tower.spawnstrel3 = new GameObject("3");
        tower.spawnstrel4 = new GameObject("4");
        tower.spawnstrel4.transform.rotation = Quaternion.Euler(0, 0, 90);
        tower.Bshna = new GameObject("head");
        for (int i = 0; i < 12; i++)
        {
            Engine.RunFrame(0.2f);
            Send(tower, "OnTriggerStay2D", player.gameObject);
        }
        Assert.Same(player.gameObject, hero.Player);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Strela1"));
        Send(tower, "OnTriggerStay2D", player.gameObject);
        var arrows = GameObject.FindGameObjectsWithTag("Strela1");
        Assert.Equal(4, arrows.Length);
        Assert.Equal(360 - 2 * 12, tower.Bshna.transform.eulerAngles.z, 2);
        Engine.RunFrame(0.02f);
        Assert.Equal(1, arrows[0].transform.position.y, 3);
        Assert.Equal(-1, arrows[3].transform.position.x, 3);
    }
}
