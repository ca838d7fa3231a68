/*
 * Checks when a tower owned by player 3 fires, by feeding it one trigger-stay per 0.2 s frame and
 * counting the Strela1 objects it spawns.
 */
using UnityEngine;
using Xunit;

public class TowerTest : SceneTest
{
    readonly Tower tower;

    /// <summary>
    /// This runs after the base constructor has loaded the scene, and xUnit builds a new instance
    /// per test, so each test gets a fresh tower.
    /// </summary>
    public TowerTest() => tower = Program.Tower(3);

    void Stay(HP player, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.RunFrame(0.2f);
            Send(tower, "OnTriggerStay2D", player.gameObject);
        }
    }

    [Fact]
    public void TowerFiresFourArrowsOnceAfterANonOwnerStaysOver2Point5Seconds()
    {
        var player = Player(1);
        Hero(player);
        Stay(Player(2), 13);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Strela1"));
        // Twelve stays give only 2.4 s; the extra stay below, with no new frame, is the thirteenth
        // at 2.6 s.
        Stay(player, 12);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Strela1"));
        Send(tower, "OnTriggerStay2D", player.gameObject);
        var arrows = GameObject.FindGameObjectsWithTag("Strela1");
        Assert.Equal(4, arrows.Length);
        Assert.Equal(360 - 2 * 25, tower.Bshna.transform.eulerAngles.z, 2);
        Engine.RunFrame(0.02f);
        Assert.Equal(0.5, arrows[0].transform.position.y, 3);
        Assert.Equal(0.5, arrows[3].transform.position.x, 3);
        var copy = Copy<Tower>();
        PhotonNetwork.SendState(tower.gameObject, copy.gameObject);
        Assert.Equal(3, copy.IDowner);
    }

    [Fact]
    public void OwnersPlayerAddsNothingAndTheOwnersHeroDoesNotFire()
    {
        var owners = Player(3);
        Hero(owners);
        Stay(owners, 12);
        Assert.Equal(0, tower.tm);
        Stay(Player(1), 13);
        Assert.Equal(0, tower.tm);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Strela1"));
    }
}
