// The host's part: the scenes that the engine would load from assets, built in code from the game's
// own scripts, with the animator controllers described as states (condition, length, behaviours).
// Sounds are blank named clips; sprites draw nothing.
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public static class Scenes
{
    /// <summary>
    /// The game's layer names are set before building, since the cat's layer masks are taken by
    /// these names; an unknown scene name builds nothing.
    /// </summary>
    public static void Build(string name)
    {
        Engine.Layers[6] = "Climbable";
        Engine.Layers[7] = "Floor";
        Engine.Layers[10] = "Pushable";
        if (name == "MainMenu")
        {
            MainMenu();
        }
        else if (name == "LivingRoom")
        {
            LivingRoom();
        }
    }

    private static void MainMenu()
    {
        MakeMenu();
        // Private fields of the sample are filled by name through Set.
        DropdownSample sample = Make("DropdownSample", 0f, 0f).AddComponent<DropdownSample>();
        Set(sample, "text", Make("Text", 0f, 0f).AddComponent<TextMeshProUGUI>());
        Set(sample, "dropdownWithoutPlaceholder", Make("Dropdown", 0f, 0f).AddComponent<TMP_Dropdown>());
        TMP_Dropdown withPlaceholder = Make("DropdownWithPlaceholder", 0f, 0f).AddComponent<TMP_Dropdown>();
        // This dropdown starts at -1; the one without a placeholder keeps its default value.
        withPlaceholder.value = -1;
        Set(sample, "dropdownWithPlaceholder", withPlaceholder);
    }

    /// <summary>
    /// The floor's top is at y 0 and the cat stands at y 0.5. The furniture sits where the cat's
    /// rays find it: the sofa's top at 4 for the low ray, the table's at 6.5 for the high and the
    /// middle ray.
    /// </summary>
    private static void LivingRoom()
    {
        GameObject floor = Make("Floor", 55f, 0f);
        floor.tag = "Floor";
        floor.layer = 7;
        // 170 wide around x 55, so it spans x -30 to 140; 2 high with its centre 1 below the
        // object, so y -2 to 0.
        Box(floor, 170f, 2f, false, -1f);

        // Built first, so the cat is an object of the scene before the furniture.
        PlayerScript player = Cat();
        // Kanope spans x 6 to 12 with its top at 3.75 + 0.25 = 4; Table spans 13 to 21 with its
        // top at 6.5; Basket spans y 0.6 to 4 and is always a trigger.
        Platform("Kanope", 9f, 3.75f, 6f, 0.5f, false);
        Platform("Table", 17f, 6.25f, 8f, 0.5f, false);
        Platform("Basket", 35f, 2.3f, 6f, 3.4f, true);
        CollisionManager manager = Make("CollisionManager", 0f, 0f).AddComponent<CollisionManager>();
        // A thin trigger strip from y 0 to 0.3 along the floor's whole top, reporting to the
        // collision manager.
        GameObject floorTrigger = Make("FloorTrigger", 55f, 0.15f);
        Box(floorTrigger, 170f, 0.3f, true);
        floorTrigger.AddComponent<FloorTrigger>().manager = manager;

        GameObject ball = Make("Ball", 26f, 0.5f);
        // Layer 10 is Pushable, the cat's pushableObjects mask; its 1 by 1 box at y 0.5 rests on
        // the floor.
        ball.layer = 10;
        Box(ball, 1f, 1f, false);
        ball.AddComponent<Rigidbody2D>();
        // The shelf's top is at 1, so the glass at 1.5 with its 1 by 1 collider sits on it.
        Box(Make("Shelf", 45f, 0.5f), 2f, 1f, false);
        // One shards prefab is given to every holdable here, but only the glass is marked
        // breakable.
        GameObject shards = Engine.Prefab("Shards");
        shards.AddComponent<SpriteRenderer>();
        Holdable(Make("Glass", 45f, 1.5f), true, shards);
        Holdable(Make("Toy", 50f, 0.5f), false, shards);

        Door doorA = MakeDoor("Door A", 58f);
        Door doorB = MakeDoor("Door B", 68f);
        // Each door's exit point is the other door's object, so the pair links both ways.
        doorA.exitPoint = doorB.gameObject;
        doorB.exitPoint = doorA.gameObject;

        GameObject cupboard = Trigger("Cupboard", 76f, 3f);
        Animator cupboardAnimator = cupboard.AddComponent<Animator>();
        // The Animator enters a state only when its condition turns from false to true.
        // "!PlayerInside" already holds when added, with no bools set, so Leave is entered only
        // after PlayerInside has been on and goes off again.
        cupboardAnimator.AddState("Hide", "PlayerInside", 0.5f, new HidePlayerOnStateEnter(), new PlayerEntered());
        cupboardAnimator.AddState("Leave", "!PlayerInside", 0.5f, new PlayerExitDoor());
        InteractableObject hidingSpot = cupboard.AddComponent<InteractableObject>();
        hidingSpot.animTrigger = "PlayerInside";
        hidingSpot.usedKey = KeyCode.E;
        // The door sprite is a separate object at the cupboard's x.
        Set(hidingSpot, "additionalSprite", Sprite("Cupboard Door", 76f, 0.5f));
        cupboard.AddComponent<InteractableObjectMove>();

        // The yarn prefab is not breakable; the spawner gets it through its private instance
        // field.
        GameObject yarn = Engine.Prefab("Yarn");
        Holdable(yarn, false, shards);
        Set(Trigger("ToySpawner", 84f, 2f).AddComponent<ObjectSpawner>(), "instance", yarn);
        // Glasses fall under physics once copied into the scene, with their own 1 by 1 collider.
        GameObject glasses = Engine.Prefab("Glasses");
        glasses.AddComponent<SpriteRenderer>();
        Box(glasses, 1f, 1f, false);
        glasses.AddComponent<Rigidbody2D>();
        Trigger("GlassesSpawner", 92f, 2f).AddComponent<GlassesSpawner>().glasses = glasses;
        // The radio acts on entering its trigger; the lamp does not.
        Switch("Lamp", 100f, false);
        Switch("Radio", 108f, true);

        // The living room gets its own menu with the same three panels, for pausing.
        MakeMenu();
        GameObject fade = Make("Fade", 0f, 0f);
        Animator fadeAnimator = fade.AddComponent<Animator>();
        // Ending lasts 1 s, that is 50 frames of 0.02 s, entered when "Ending" turns on.
        fadeAnimator.AddState("Ending", "Ending", 1f, new LoadMainMenuOnEnd());
        EndingScene ending = Make("EndingScene", 0f, 0f).AddComponent<EndingScene>();
        ending.endFade = fadeAnimator;
        GameObject grandma1 = Sprite("Grandma 1", 20f, 0.5f), grandma2 = Sprite("Grandma 2", 60f, 0.5f);
        // Both start inactive, so Find and the host's status do not see them.
        grandma1.SetActive(false);
        grandma2.SetActive(false);
        Set(ending, "grandmas", new[] { grandma1, grandma2 });
        // An empty condition holds only at the animator's first update, so Ticking starts on the
        // scene's first frame and runs 60 s, 3000 frames, before it exits.
        Make("Clock", 30f, 8f).AddComponent<Animator>().AddState("Ticking", "", 60f, new ClockTimeGameEnding());
        GameObject cutscene = Make("Cutscene", 0f, 0f);
        // Intro lasts 2 s, 100 frames, from when IsInUse turns on.
        cutscene.AddComponent<Animator>().AddState("Intro", "IsInUse", 2f, new StandStill());
        cutscene.AddComponent<StartCutscene>();

        GameObject bounds = Make("CameraBounds", 55f, 4f);
        // Layer 2 is Unity's "Ignore Raycast"; the bounds span x -30 to 140 and y 2 to 6.
        bounds.layer = 2;
        Box(bounds, 170f, 4f, true);
        // The camera stands at z -10, the only object pushed that far back.
        Make("Main Camera", 0f, 2.5f, -10f).AddComponent<CameraBounds>().camBounds = bounds;

        Soundrandomizer purrs = Make("Randomizer Purrs", 0f, 0f).AddComponent<Soundrandomizer>();
        purrs.audioSource = purrs.gameObject.AddComponent<AudioSource>();
        // Clips here are silent and serve only for their names and lengths.
        purrs.catSounds = new[] { Clip("purr", 2f) };
        SoundRandomizer chirps = Make("Randomizer Chirps", 0f, 0f).AddComponent<SoundRandomizer>();
        chirps.audioSource = chirps.gameObject.AddComponent<AudioSource>();
        chirps.catSounds = new[] { Clip("chirp1", 0.5f), Clip("chirp2", 0.5f) };
        GameObject meows = Make("MoewRandomizer", 0f, 0f);
        meows.AddComponent<AudioSource>();
        meows.AddComponent<MoewRandomizer>().meowSounds = new[] { Clip("meow3", 0.5f), Clip("meow4", 0.5f) };
        Make("Music", 0f, 0f).AddComponent<SoundRandomizer2>()._audioClips = new[] { Clip("birds", 5f), Clip("clock tick", 5f) };
        GameObject playerSounds = Make("PlayerSounds", 0f, 0f);
        playerSounds.AddComponent<AudioSource>();
        playerSounds.AddComponent<PlayerSounds>().catSounds = new[] { Clip("cat1", 0.5f), Clip("cat2", 0.5f) };
        ObjectManager objects = Make("ObjectManager", 0f, 0f).AddComponent<ObjectManager>();
        objects.floor = floor.GetComponent<Collider2D>();
        // The player is registered by hand as the first of the manager's objects.
        objects.AllObjects.Add(player.gameObject);
    }

    /// <summary>The cat: 3 wide and 2 high, its bottom 0.5 below its position.</summary>
    private static PlayerScript Cat()
    {
        GameObject cat = Make("Player", 0f, 0.5f, -0.6f);
        // Three times the normal gravity.
        cat.AddComponent<Rigidbody2D>().gravityScale = 3f;
        CapsuleCollider2D capsule = cat.AddComponent<CapsuleCollider2D>();
        capsule.size = new Vector2(3f, 2f);
        // With the centre 0.5 above the position, the capsule spans y 0 to 2 while the cat stands
        // at 0.5: on the floor's top.
        capsule.offset = new Vector2(0f, 0.5f);
        cat.AddComponent<SpriteRenderer>();
        cat.AddComponent<AudioSource>();
        Animator animator = cat.AddComponent<Animator>();
        // Set to match facingRight, so the Right variants of the jumps are chosen at first.
        animator.SetBool("FacingRight", true);
        animator.AddState("TurnRight", "TurnRight", 0.3f, new Turning());
        animator.AddState("TurnLeft", "TurnLeft", 0.3f, new Turning());
        // Starting at y 0.5, a rise of 4 lands at 4.5, the cat's bottom on the sofa top at 4;
        // FloorToTable's 6.5 and KanopeToTable's 2.5 both end at 7, on the table top.
        JumpStates(animator, "FloorToKanope", 3.1f, 4f);
        JumpStates(animator, "FloorToTable", 5f, 6.5f);
        JumpStates(animator, "KanopeToTable", 5f, 2.5f);
        JumpStates(animator, "JumpDownKanope", 3.1f, -4f, true);
        JumpStates(animator, "JumpDownTable", 5f, -6.5f, true);
        animator.AddState("JumpInObject", "JumpInObject", 0.5f, new AnimationTarget());
        animator.AddState("JumpOutObject", "JumpOutObject", 0.5f, new AnimationTarget());
        animator.AddState("Slap", "Slap", 0.4f, new Slap());
        animator.AddState("PickUp", "PickUp", 0.3f, new TakeObject());
        animator.AddState("LookingDown", "LookingDown", 1f, new MoveCamDown());
        // TimeIdle is a number parameter; Resting starts when it passes 150 and lasts 2 s.
        animator.AddState("Resting", "TimeIdle>150", 2f, new RestingAction(), new PlaySoundUWU());
        animator.AddState("Sprinting", "IsSprinting", 0.5f, new PlaySoundRunning());
        // "!IsSprinting" already holds when added, so Braking is entered only when a sprint ends,
        // and lasts 0.1 s, 5 frames.
        animator.AddState("Braking", "!IsSprinting", 0.1f, new StopMovingPlayer());

        CatSounds sounds = cat.AddComponent<CatSounds>();
        sounds.meowSounds = new[] { Clip("meow1", 0.5f), Clip("meow2", 0.5f) };
        sounds.mrowSounds = new[] { Clip("mrow", 0.5f) };
        PlayerScript player = cat.AddComponent<PlayerScript>();
        // Private tuning fields are set by name.
        Set(player, "walkSpeed", 5);
        Set(player, "sprintSpeed", 10);
        Set(player, "jump", 12);
        player.facingRight = true;
        player.climbableSurfaces = LayerMask.GetMask("Climbable");
        player.jumpableSurfaces = LayerMask.GetMask("Climbable", "Floor");
        player.pushableObjects = LayerMask.GetMask("Pushable");
        // Both points are placed while the cat is at (0, 0.5), then made children of the cat.
        player.objectSocket = Make("PickupSocket", 2f, 1.5f).transform;
        player.objectSocket.SetParent(cat.transform);
        player.cameraTarget = Make("CameraTarget", 0f, 2.5f).transform;
        player.cameraTarget.SetParent(cat.transform);
        return player;
    }

    /// <summary>A jump for each facing, chosen by the FacingRight bool, landing the cat on its target.</summary>
    private static void JumpStates(Animator animator, string trigger, float ahead, float up, bool down = false)
    {
        // Makes two states per jump: for "FloorToKanope", FloorToKanopeRight with condition
        // "FloorToKanope&FacingRight" and end offset (3.1, 4), and FloorToKanopeLeft with
        // "FloorToKanope&!FacingRight" and (-3.1, 4). The trigger is used up by whichever one is
        // entered.
        foreach (int side in new[] { 1, -1 })
        {
            StateMachineBehaviour target = new AnimationTarget { endPositionRel = new Vector3(side * ahead, up, 0f) };
            StateMachineBehaviour[] behaviours = down ? new[] { target, new AnimTargetDown() } : new[] { target };
            // Every jump lasts 0.5 s, 25 frames.
            animator.AddState(trigger + (side > 0 ? "Right" : "Left"), trigger + (side > 0 ? "&FacingRight" : "&!FacingRight"), 0.5f, behaviours);
        }
    }

    private static void Platform(string name, float x, float y, float width, float height, bool alwaysTrigger)
    {
        // Platforms stand at z 0.2, behind the cat at -0.6.
        GameObject platform = Make(name, x, y, 0.2f);
        platform.tag = "Climbable";
        Box(platform, width, height, true);
        platform.AddComponent<SpriteRenderer>();
        Climbable climbable = platform.AddComponent<Climbable>();
        climbable.alwaysTrigger = alwaysTrigger;
        // The front sprite is a separate object at the same place.
        Set(climbable, "additionalSprite", Sprite(name + " Front", x, y));
    }

    private static void Holdable(GameObject item, bool breakable, GameObject shards)
    {
        item.AddComponent<SpriteRenderer>();
        HoldableObject holdable = item.AddComponent<HoldableObject>();
        // A 1.5 trigger around the item and a 1 by 1 solid collider, both on the same object.
        Set(holdable, "trigger", Box(item, 1.5f, 1.5f, true));
        Set(holdable, "collider", Box(item, 1f, 1f, false));
        Set(holdable, "isBreakable", breakable);
        Set(holdable, "shatteredGlass", shards);
    }

    private static Door MakeDoor(string name, float x)
    {
        GameObject doorObject = Trigger(name, x, 2f);
        Animator animator = doorObject.AddComponent<Animator>();
        // Entering lasts 1 s and exiting 0.5 s; each door plays its own animator.
        animator.AddState("EnterDoor", "EnterDoor", 1f, new MoveRoom(), new StandStill());
        animator.AddState("ExitDoor", "ExitDoor", 0.5f, new PlayerExitDoor());
        Door door = doorObject.AddComponent<Door>();
        door.animToPlay = animator;
        door.animTrigger = "EnterDoor";
        return door;
    }

    private static void Switch(string name, float x, bool interactOnEnter)
    {
        GameObject switchable = Trigger(name, x, 2f);
        // The On state has no behaviours and exits after 1 s.
        switchable.AddComponent<Animator>().AddState("On", "On", 1f);
        TurnOnOffObject turnOnOff = switchable.AddComponent<TurnOnOffObject>();
        turnOnOff.animBool = "On";
        Set(turnOnOff, "interactOnEnter", interactOnEnter);
    }

    private static void MakeMenu()
    {
        Volume volume = Make("Global Volume", 0f, 0f).AddComponent<Volume>();
        volume.profile = new VolumeProfile();
        // The profile holds an inactive depth of field for the menu to switch.
        volume.profile.Add<DepthOfField>().active = false;
        Menu menu = Make("Menu", 0f, 0f).AddComponent<Menu>();
        menu.sceneToLoad = "LivingRoom";
        menu.gameVolume = volume;
        menu.pauseMenu = Panel("PauseMenu");
        menu.optionsMenu = Panel("Options");
        menu.credits = Panel("Credits");
    }

    private static GameObject Panel(string name)
    {
        GameObject panel = Make(name, 0f, 0f);
        // Panels start inactive, so the status lists none until one is opened.
        panel.SetActive(false);
        return panel;
    }

    /// <summary>A standing trigger 3 high, its bottom on the floor.</summary>
    private static GameObject Trigger(string name, float x, float width)
    {
        GameObject trigger = Make(name, x, 0.5f);
        trigger.AddComponent<SpriteRenderer>();
        Box(trigger, width, 3f, true, 0.5f);
        return trigger;
    }

    private static GameObject Sprite(string name, float x, float y)
    {
        GameObject sprite = Make(name, x, y);
        sprite.AddComponent<SpriteRenderer>();
        return sprite;
    }

    private static BoxCollider2D Box(GameObject owner, float width, float height, bool isTrigger, float offsetY = 0f)
    {
        BoxCollider2D box = owner.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.offset = new Vector2(0f, offsetY);
        box.isTrigger = isTrigger;
        return box;
    }

    private static GameObject Make(string name, float x, float y, float z = 0f)
    {
        // A new GameObject joins the loaded scene; Engine.Prefab takes its own objects out again.
        GameObject made = new GameObject(name);
        made.transform.position = new Vector3(x, y, z);
        return made;
    }

    /// <summary>
    /// Mono, 44100 samples a second, so a 0.5 s clip has 22050 samples.
    /// </summary>
    private static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    /// <summary>Sets a serialized field by name, private ones too, as the engine's scene loader does.</summary>
    private static void Set(object target, string field, object value)
    {
        // GetField finds fields declared on the target's type and public inherited ones; a name it
        // cannot find gives null, and the call throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
