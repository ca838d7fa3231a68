/*
 * Checks arrow hits by sending trigger messages straight to arrows: armour takes damage before HP,
 * the shooter's own player is spared, obstacles and expiry destroy the arrow, and blocks and
 * zombies react.
 */
using UnityEngine;
using Xunit;
using static Program;

public class StrelaTest : SceneTest
{
    [Fact]
    public void ArrowTakesArmourBeforeHpAndSparesItsShooter()
    {
        var enemy = Player(1, 100, 3);
        var first = Arrow("Strela1", 3);
        Send(first, "OnTriggerEnter2D", enemy.gameObject);
        // One hit of 5 to 8 drains armour 3 below zero while HP stays 100; the second hit resets
        // armour to 0 and only then reaches HP.
        Assert.InRange(enemy.Armor, 3 - 8, 3 - 5);
        Assert.Equal(100, enemy._HP);
        var second = Arrow("Strela1", 3);
        Send(second, "OnTriggerEnter2D", enemy.gameObject);
        Assert.Equal(0, enemy.Armor);
        Assert.InRange(enemy._HP, 100 - 8, 100 - 5);
        var own = Arrow("Strela1", 1);
        Send(own, "OnTriggerEnter2D", enemy.gameObject);
        // Destroyed arrows only compare equal to null once a frame has passed.
        Run(0.1f);
        Assert.InRange(enemy._HP, 100 - 8, 100 - 5);
        Assert.True(first == null && second == null);
        Assert.True(own != null);
    }

    [Theory]
    [InlineData("Strela2", 9, 14)]
    [InlineData("bullet1", 14, 17)]
    public void EachTagTakesArmourThenHpWithinItsRange(string tag, int min, int max)
    {
        var enemy = Player(1, 100, 1);
        Send(Arrow(tag, 3), "OnTriggerEnter2D", enemy.gameObject);
        // With armour 1, a Strela2 hit of 9 to 14 leaves armour between -13 and -8.
        Assert.InRange(enemy.Armor, 1 - max, 1 - min);
        Assert.Equal(100, enemy._HP);
        Send(Arrow(tag, 3), "OnTriggerEnter2D", enemy.gameObject);
        Assert.Equal(0, enemy.Armor);
        Assert.InRange(enemy._HP, 100 - max, 100 - min);
    }

    [Fact]
    public void ObstaclesStopItBlocksGiveWayAndZombiesLoseTwo()
    {
        foreach (var tag in new[] { "Wood", "Stone", "Food" })
        {
            var arrow = Arrow("Strela1", 3);
            Send(arrow, "OnTriggerEnter2D", Body(tag));
            Run(0.1f);
            Assert.True(arrow == null, tag);
        }
        var block = Body("BlockItems").AddComponent<BackPosition>();
        var zombie = Body("Zombie").AddComponent<HPAndDamageZOMBIE>();
        zombie.Hp = 10;
        Run(0.1f);
        Send(Arrow("Strela1", 3), "OnTriggerEnter2D", block.gameObject);
        Send(Arrow("Strela1", 3), "OnTriggerEnter2D", zombie.gameObject);
        // The hit pushes the block off the origin, and it is back there after half a second.
        Assert.NotEqual(0, block.transform.position.magnitude);
        Assert.Equal(8, zombie.Hp);
        Run(0.5f);
        Assert.Equal(0, block.transform.position.magnitude);
    }

    [Fact]
    public void ArrowIsGoneAfterOnePointFiveSeconds()
    {
        var arrow = Arrow("Strela1", 3);
        // Three 0.5 s frames reach exactly 1.5 s and the arrow survives; one more 0.0625 s frame
        // removes it.
        Run(1.5f, 0.5f);
        Assert.True(arrow != null);
        Run(0.0625f, 0.0625f);
        Assert.True(arrow == null);
    }
}
