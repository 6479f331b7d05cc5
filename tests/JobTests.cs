using UnityEngine;
using Xunit;

/// <summary>One short test for each job of the game, as a player runs it from the start.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void WalkAndTurn()
    {
        EnterHouse("a");
        Assert.Equal("TurnLeft", CatState);
        Assert.False(Cat.inputEnabled);

        Do("wait 20", "d 40");
        Assert.True(Cat.facingRight);
        Assert.True(Cat.transform.position.x > 2f);
        Do("wait 20");
        float stopped = Cat.transform.position.x;
        Do("wait 20");
        Assert.Equal(stopped, Cat.transform.position.x);
    }
}
