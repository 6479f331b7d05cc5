/*
 * Plays the game end to end through the host that GameTest wraps. Each test sends the text
 * commands a player would use, starting from the main menu or through EnterHouse, and then checks
 * one of four things: the cat's animator state, a position, a named scene object, or the lines
 * those commands printed. xUnit builds a new test object, and with it a new GameHost, for every
 * test, and GameTest runs the tests one at a time. Inside a test the calls chain together, so each
 * check reads the state that all the earlier commands left behind.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;
using Xunit;

/// <summary>
/// One short test for each job of the game, as a player runs it from the start. A frame is
/// 0.02 s and the cat walks 0.1 a frame, starting at x 0.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void MainMenuOpensAndClosesPanelsStartsAndQuits()
    {
        // Do returns only what its own commands printed, so each panel list checked here is the
        // one printed after that single call; an empty list still prints the trailing bar.
        Assert.Contains("panels: Options |", Do("call Menu.Options"));
        Assert.Contains("panels:  |", Do("call Menu.CloseOptions"));
        Assert.Contains("panels: Credits |", Do("call Menu.OpenCredits"));
        Assert.Contains("panels:  |", Do("call Menu.CloseCredits"));
        Assert.Contains("scene LivingRoom", Do("call Menu.StartGame"));

        // Quitting is checked in two ways: by the printed line and by the flag that
        // Application.Quit sets here, since the process keeps running.
        Assert.Contains("would quit game", Do("call Menu.QuitButton"));
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void EscapePausesAndTheMenuButtonGoesBackToTheMainMenu()
    {
        Assert.Contains("input off carrying", EnterHouse("esc"));
        // While the game is paused, d 10 leaves the cat at its start of x 0, and the
        // depth-of-field effect in the menu's volume profile is on.
        Assert.Contains("panels: PauseMenu |", Do("d 10"));
        Assert.Equal(0f, Cat.transform.position.x);
        Object.FindFirstObjectByType<Menu>().gameVolume.profile.TryGet(out DepthOfField depthOfField);
        Assert.True(depthOfField.active);

        // A second esc gives input back and turns the effect off; the third esc pauses again so
        // that ResumeButton has a panel to close, and the last esc pauses once more before
        // MenuButton loads the main menu.
        Assert.Contains("input on carrying", Do("esc"));
        Assert.False(depthOfField.active);
        Do("esc");
        Assert.Contains("panels:  |", Do("call Menu.ResumeButton"));
        Assert.Contains("scene MainMenu", Do("esc", "call Menu.MenuButton"));
    }

    [Fact]
    public void WalkAndTurn()
    {
        // Pressing a first plays TurnLeft, and input stays off during the turn.
        EnterHouse("a");
        Assert.Equal("TurnLeft", CatState);
        Assert.False(Cat.inputEnabled);

        Do("wait 20", "d 40");
        Assert.True(Cat.facingRight);
        // The cat walks 0.1 a frame, so a bound of 2 stays well under what 40 frames of walking
        // could reach.
        Assert.True(Cat.transform.position.x > 2f);
        Do("wait 20");
        float stopped = Cat.transform.position.x;
        Do("wait 20", "shift+d 20");
        // Sprinting must beat walking: 20 frames of shift+d have to cover more than 3 units, while
        // walking at 0.1 a frame covers only 2.
        Assert.True(Cat.transform.position.x - stopped > 3f);
    }

    [Fact]
    public void PlainJumpWithNoPlatformAhead()
    {
        EnterHouse("space", "wait 10");
        // The floor puts the cat at y 0.5. A y above 2 after ten frames shows the jump left the
        // ground, and sixty frames later the cat is back at 0.5 with no platform recorded.
        Assert.True(Cat.transform.position.y > 2f);

        Do("wait 60");
        Assert.Equal(0.5f, Cat.transform.position.y, 3);
        Assert.Null(Cat.currentPlatform);
    }

    [Fact]
    public void JumpFromTheFloorToTheSofaAndOnToTheTable()
    {
        EnterHouse("d 40", "wait 10", "space");
        // The sofa's object is named Kanope, and the cat stands on it at y 4.5; the second jump
        // reaches the Table at y 7, and at that moment the table's collider is solid.
        Assert.Equal("FloorToKanopeRight", CatState);
        Do("wait 30");
        Assert.Equal("Kanope", Cat.currentPlatform.name);
        Assert.Equal(4.5f, Cat.transform.position.y);

        Do("d 20", "wait 5", "space", "wait 30", "wait 50");
        Assert.Equal("Table", Cat.currentPlatform.name);
        Assert.Equal(7f, Cat.transform.position.y);
        Assert.False(Named("Table").GetComponent<Collider2D>().isTrigger);
    }

    [Fact]
    public void LookDownFromTheSofaAndJumpDownToTheFloor()
    {
        // At the sofa's right end the middle ray sees the table.
        EnterHouse("d 40", "wait 10", "space", "wait 30", "d 20", "wait 5", "s 5");
        Assert.Equal("LookingDown", CatState);
        Assert.True(Cat.cameraTarget.position.y < 6.5f);

        // s+space from the look-down pose is the jump down: the cat ends on the floor at y 0.5,
        // with no platform and onPlatform false, and the sofa's collider is a trigger again.
        Do("s+space");
        Assert.Equal("JumpDownKanopeRight", CatState);
        Do("wait 30");
        Assert.Equal(0.5f, Cat.transform.position.y);
        Assert.Null(Cat.currentPlatform);
        Assert.False(Cat.onPlatform);
        Assert.True(Named("Kanope").GetComponent<Collider2D>().isTrigger);

        // Far from the furniture, Space is a plain jump again.
        Do("a 150", "wait 20", "space", "wait 10");
        Assert.True(Cat.transform.position.y > 2f);
    }

    [Fact]
    public void JumpIntoTheBasketAndOutAgain()
    {
        // 310 frames at 0.1 a frame take the cat to about x 31, by the basket. The landing sets
        // both the basket's playerOnPlatform and the cat's onPlatform, and a second space clears
        // both along with currentPlatform.
        EnterHouse("d 310", "wait 10", "space", "wait 30");
        Climbable basket = Named("Basket").GetComponent<Climbable>();
        Assert.True(basket.playerOnPlatform);
        Assert.True(Cat.onPlatform);

        Do("space");
        Assert.Equal("JumpOutObject", CatState);
        Do("wait 30");
        Assert.False(basket.playerOnPlatform);
        Assert.False(Cat.onPlatform);
        Assert.Null(Cat.currentPlatform);
    }

    [Fact]
    public void CatSoundsAndRandomizersPlayTheirClips()
    {
        string atStart = EnterHouse();
        // The music lines are printed while the game starts, so they are searched for in the
        // output of EnterHouse itself.
        Assert.Contains("Music plays birds", atStart);
        Assert.Contains("Music plays clock tick", atStart);

        string q = Do("q");
        Assert.Contains("Player plays meow", q);
        Assert.Contains("PlayerSounds plays cat", q);
        Assert.Contains("Player plays mrow", Do("e"));
        Assert.Contains("MoewRandomizer plays meow", Do("call MoewRandomizer.Meow"));
        Assert.Contains("Randomizer Chirps plays chirp", Do("call SoundRandomizer.PlaySound"));
        // The last two call targets differ only in letter case, and each plays a different
        // randomizer's clip.
        Assert.Contains("Randomizer Purrs plays purr", Do("call Soundrandomizer.PlaySound"));
    }

    [Fact]
    public void StandingStillRestsAndPurrs()
    {
        // After 45 idle frames the cat rests and the purr randomizer plays. 100 frames later the
        // purring stops and the animator reports no state, which CatState returns as null.
        string resting = EnterHouse("wait 45");
        Assert.Equal("Resting", CatState);
        Assert.Contains("Randomizer Purrs plays purr", resting);

        Assert.Contains("Randomizer Purrs stops", Do("wait 100"));
        Assert.Null(CatState);
    }

    [Fact]
    public void SlapPushesTheBall()
    {
        // 230 frames of walking put the cat near x 23, and sixty frames after the slap the ball
        // has to be beyond x 28.
        EnterHouse("d 230", "wait 20", "click");
        Assert.Equal("Slap", CatState);

        Do("wait 60");
        Assert.True(Named("Ball").transform.position.x > 28f);
    }

    [Fact]
    public void DoorTakesTheCatToTheOtherDoor()
    {
        // The door hides the cat and takes its input away. 80 frames later the cat stands at x 68,
        // far from the x of about 56 where it went in, and is visible and under control again.
        EnterHouse("d 560", "wait 10", "e", "wait 30");
        Assert.False(Cat.GetComponent<SpriteRenderer>().enabled);
        Assert.False(Cat.inputEnabled);

        Do("wait 80");
        Assert.Equal(68f, Cat.transform.position.x);
        Assert.True(Cat.GetComponent<SpriteRenderer>().enabled);
        Assert.True(Cat.inputEnabled);
    }

    [Fact]
    public void HideInTheCupboardAndComeOut()
    {
        // 760 frames at 0.1 a frame bring the cat to x 76, and it comes back out of the cupboard
        // at that same x; leaving with d must print no [error] line.
        EnterHouse("d 760", "wait 10", "e", "wait 60");
        Assert.False(Cat.GetComponent<SpriteRenderer>().enabled);
        Assert.NotNull(Named("Cupboard Door"));

        string comingOut = Do("d", "wait 30");
        Assert.True(Cat.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(76f, Cat.transform.position.x);
        Assert.DoesNotContain("[error]", comingOut);
    }

    [Fact]
    public void CarryTheGlassAndDropItSoItShatters()
    {
        // While carried, the glass sits at the x of the cat's object socket. A second e drops it:
        // after that no object is named Glass, and a Shards clone is found instead.
        string carried = EnterHouse("d 445", "wait 10", "e", "wait 20");
        Assert.Equal("Glass", Cat.heldObject.name);
        Assert.Equal(Cat.objectSocket.position.x, Named("Glass").transform.position.x);

        string dropped = Do("e", "wait 30");
        Assert.Null(Cat.heldObject);
        Assert.Null(Named("Glass"));
        Assert.NotNull(Named("Shards(Clone)"));
        Assert.DoesNotContain("[error]", carried + dropped);
    }

    [Fact]
    public void SpawnAnObjectAndPickItUp()
    {
        // The spawned object is a clone, so its name carries the (Clone) suffix that
        // Object.Instantiate adds.
        EnterHouse("d 840", "wait 10", "e", "wait 20");
        Assert.Equal("Yarn(Clone)", Cat.heldObject.name);
        Assert.True(Cat.holdingObject);
    }

    [Fact]
    public void HideInTheGlassesSpawnerAndDropGlasses()
    {
        EnterHouse("d 920", "wait 10", "e");
        Assert.False(Cat.GetComponent<SpriteRenderer>().enabled);

        // A right click from inside the spawner drops a glasses clone that settles at y 0.5, the
        // floor height seen in the jump tests, and e brings the cat out again.
        Do("rclick", "wait 20");
        Assert.Equal(0.5f, Named("Glasses(Clone)").transform.position.y);
        Do("e");
        Assert.True(Cat.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void SwitchTheLampByClickAndTheRadioByEntering()
    {
        // Each click on the lamp flips its On flag. The radio needs no click: walking on with d 60
        // turns it on.
        EnterHouse("d 1000", "wait 10", "click");
        Animator lamp = Named("Lamp").GetComponent<Animator>();
        Assert.True(lamp.GetBool("On"));
        Do("click");
        Assert.False(lamp.GetBool("On"));

        Do("d 60");
        Assert.True(Named("Radio").GetComponent<Animator>().GetBool("On"));
    }

    [Fact]
    public void TheClockEndsTheGameAndTheFadeLoadsTheMainMenu()
    {
        // At 0.02 s a frame, 2880 frames are 57.6 s. The grandmas appear only within the next 20
        // frames, together with the printed warning. 500 frames after that the fade is in its
        // Ending state, and within 60 more the main menu loads.
        EnterHouse("wait 2880");
        Assert.Null(Named("Grandma 1"));
        Assert.Contains("the end is coming", Do("wait 20"));
        Assert.NotNull(Named("Grandma 1"));
        Assert.NotNull(Named("Grandma 2"));

        Do("wait 500");
        Assert.Equal("Ending", Named("Fade").GetComponent<Animator>().StateName);
        Assert.Contains("scene MainMenu", Do("wait 60"));
    }

    [Fact]
    public void StartCutsceneHoldsTheCatStill()
    {
        // Without the wait in EnterHouse, d 20 during the Intro leaves the cat at x 0; d 20 plus
        // wait 90 make up the 110 frames that EnterHouse waits, after which d 20 moves the cat
        // past x 1.
        Do("call Menu.StartGame", "d 20");
        Assert.Equal("Intro", Named("Cutscene").GetComponent<Animator>().StateName);
        Assert.Equal(0f, Cat.transform.position.x);

        Do("wait 90", "d 20");
        Assert.True(Cat.transform.position.x > 1f);
    }

    [Fact]
    public void CameraStaysInsideItsBounds()
    {
        EnterHouse("d 40", "wait 10", "space", "wait 30", "d 20", "wait 5", "space", "wait 40");
        // On the table the camera target climbs to y 9, but the main camera stops at y 6.
        Assert.Equal(9f, Cat.cameraTarget.position.y);
        Assert.Equal(6f, Named("Main Camera").transform.position.y);
    }

    [Fact]
    public void DropdownSampleShowsBothSelectedValues()
    {
        // pick sets the second dropdown to 2 while the other keeps 0, and the button prints both
        // values.
        Assert.Contains("texts: Selected values: 0 - 2", Do("pick DropdownWithPlaceholder 2", "call DropdownSample.OnButtonClick"));
    }

    [Fact]
    public void BrakeAfterSprintPushesTheCatBack()
    {
        EnterHouse("shift+d 30");
        float sprinted = Cat.transform.position.x;
        Do("wait 1");
        // The frame after 30 frames of sprint shows Braking, and within 30 more frames the cat
        // ends up left of where the sprint stopped.
        Assert.Equal("Braking", CatState);

        Do("wait 30");
        Assert.True(Cat.transform.position.x < sprinted);
    }
}
