/*
 * Each test plays the house from the start through EnterHouse, then more command strings through
 * Do, each a key or word with an optional count. It then checks the cat's state name, position,
 * animator flag or held object, or the text the commands printed.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on, played from the start as the jobs are.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void WhenBothRaysFindAPlatformTheHighRaysTableWins()
    {
        // At x 8.5 the low ray finds the sofa and the high ray the table.
        EnterHouse("d 81", "wait 10", "space");
        Assert.Equal("FloorToTableRight", CatState);
    }

    [Fact]
    public void AFloorAheadIsNoPlatformSoSpaceJumpsPlainly()
    {
        EnterHouse();
        // The ledge is tagged Floor, so jumping toward it must stay a plain jump: the cat rises
        // above y 2 and keeps input enabled.
        GameObject ledge = new GameObject("Ledge") { tag = "Floor", layer = 6 };
        ledge.transform.position = new Vector3(-5f, 3.75f, 0f);
        ledge.AddComponent<BoxCollider2D>().size = new Vector2(4f, 0.5f);
        Do("a", "wait 30", "space", "wait 10");
        Assert.True(Cat.transform.position.y > 2f);
        Assert.True(Cat.inputEnabled);
    }

    [Fact]
    public void ThePlatformClampsTheCatInsideItsEdges()
    {
        // The sofa ends at x 12; a third of the cat's width of 3 is kept inside.
        EnterHouse("d 40", "wait 10", "space", "wait 30", "d 60");
        // The sofa edge at 12 minus a third of the width 3 gives 11.
        Assert.Equal(11f, Cat.transform.position.x, 3);
        Assert.Equal(4.5f, Cat.transform.position.y, 3);
    }

    [Fact]
    public void FromTheTableTheHighRayFindsTheFloorToJumpDownTo()
    {
        EnterHouse("d 40", "wait 10", "space", "wait 30", "d 20", "wait 5", "space", "wait 30", "s 5", "s+space");
        Assert.Equal("JumpDownTableRight", CatState);
    }

    [Fact]
    public void OnTheFloorSDoesNotLookDown()
    {
        EnterHouse("s 5");
        // A null state means the cat entered no named state.
        Assert.Null(CatState);
    }

    [Fact]
    public void ShiftAloneDoesNotSprint()
    {
        EnterHouse("shift 20");
        Assert.False(Cat.GetComponent<Animator>().GetBool("IsSprinting"));
        // The cat stays at x 0, where it starts.
        Assert.Equal(0f, Cat.transform.position.x);
    }

    [Fact]
    public void AKeyResetsTheIdleTime()
    {
        EnterHouse("wait 30", "q", "wait 30");
        Assert.Null(CatState);
    }

    [Fact]
    public void ENearADoorOrAHidingSpotDoesNotMrow()
    {
        // EnterHouse and Do return the printed text; the door and cupboard outputs are joined so
        // one assertion covers both.
        string atTheDoor = EnterHouse("d 560", "wait 10", "e", "wait 100");
        Assert.Equal(68f, Cat.transform.position.x);
        string atTheCupboard = Do("d 78", "wait 10", "e");
        Assert.Contains("interactObject", atTheCupboard);
        Assert.DoesNotContain("plays mrow", atTheDoor + atTheCupboard);
    }

    [Fact]
    public void APlainObjectDoesNotShatterOnTheFloor()
    {
        EnterHouse("d 495", "wait 10", "e", "wait 20");
        Assert.Equal("Toy", Cat.heldObject.name);

        Do("e", "wait 30");
        Assert.Equal(0.5f, Named("Toy").transform.position.y, 3);
        Assert.Null(Named("Shards(Clone)"));
    }

    [Fact]
    public void TheDropdownSampleShowsAnErrorWithoutASelection()
    {
        // The call runs the sample's handler with nothing selected and checks the printed error
        // text.
        Assert.Contains("texts: Error: Please make a selection", Do("call DropdownSample.OnButtonClick"));
    }

    [Fact]
    public void AnUnknownCommandOrKeyPrintsTheUsage()
    {
        // An unknown word, a key combination the parser rejects, and an unknown method name each
        // print usage.
        Assert.StartsWith("usage:", Do("jump"));
        Assert.StartsWith("usage:", Do("d+x 3"));
        Assert.StartsWith("usage:", Do("call Menu.Fly"));
    }
}
