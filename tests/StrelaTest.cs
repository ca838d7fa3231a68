using UnityEngine;
using Xunit;

public class StrelaTest : SceneTest
{
    [Fact]
    public void ArrowTakesArmourBeforeHpAndSparesItsShooter()
    {
        var enemy = Player(1, 100, 3);
        var first = Arrow("Strela1", 3);
        Send(first, "OnTriggerEnter2D", enemy.gameObject);
        Assert.InRange(enemy.Armor, 3 - 8, 3 - 5);
        Assert.Equal(100, enemy._HP);
        var second = Arrow("Strela1", 3);
        Send(second, "OnTriggerEnter2D", enemy.gameObject);
        Assert.Equal(0, enemy.Armor);
        Assert.InRange(enemy._HP, 100 - 8, 100 - 5);
        var own = Arrow("Strela1", 1);
        Send(own, "OnTriggerEnter2D", enemy.gameObject);
        Run(0.1f);
        Assert.InRange(enemy._HP, 100 - 8, 100 - 5);
        Assert.True(first == null && second == null);
        Assert.True(own != null);
    }
}
