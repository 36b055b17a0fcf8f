// The host's part: builds in code the objects that the scripts look up in each of the five scenes,
// with the names, tags, components and inspector fields that the scripts expect.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine's level load, after the old objects are gone, and only creates
/// objects. Their scripts all get Awake and Start together on the next frame, so a Start can find
/// any object built here unless it or a parent was deactivated.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Keys must match the names given to Application.LoadLevel exactly, case and accent included;
    /// a level missing here makes the load throw KeyNotFoundException.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["MainMenu"] = MainMenu;
        Engine.Scenes["tutorial"] = Tutorial;
        Engine.Scenes["UpgradeScene"] = UpgradeScene;
        Engine.Scenes["cosmetics"] = Cosmetics;
        Engine.Scenes["Bravoria scéne"] = Game;
    }

    public static void MainMenu()
    {
        var screen = Camera().AddComponent<MainScreen>();
        screen.AlphaText = Make("AlphaText", x: 300, y: 600);
        screen.AlphaText.AddComponent<Text>().text = "Alpha ends in % days!";
        // Its Button is the one Program checks before tapping GoToUpgradeScreenInfinite.
        screen.Infinite = Make("Infinite");
        screen.Infinite.AddComponent<Button>();
    }

    public static void Tutorial()
    {
        var camera = Camera();
        // Added before Tutorial, so its Awake and its Start each come ahead of Tutorial's in the
        // start batch.
        camera.AddComponent<PlayerPrefsManager>();
        // The panel stays active here, unlike in the game scene, so its image and text are visible
        // to lookups from the start.
        TutorialPages(camera, Make("TutorialPanel", Make("Canvas")));
    }

    public static void UpgradeScene()
    {
        var camera = GameCamera();
        // Added third on the camera, after PlayerPrefsManager and GameManager from GameCamera.
        var upgrades = camera.AddComponent<UpgradeManager>();
        GameObjects(camera);
        Make("ClowneyIcon", Label("Clowney", null, "Clowney").gameObject).AddComponent<Image>();
        Make("RocketChargesUpgrade", tag: "RocketChargesUpgrade").AddComponent<Image>();
        Make("RocketSpeedUpgrade", tag: "RocketSpeedUpgrade").AddComponent<Image>();
        upgrades.Helmet = Make("Helmet");
        upgrades.UpgradePanel = Make("UpgradePanel");
        Make("UpgradeInfo", upgrades.UpgradePanel, "UpgradeInfoTag").AddComponent<Image>();
        Label("UpgradeName", upgrades.UpgradePanel, "UpgradeName");
        Label("Description", upgrades.UpgradePanel, "Description");
        upgrades.LockedItems = Make("LockedItems", upgrades.UpgradePanel);
        foreach (var name in new[] { "CurrentRank", "NextRank", "NextRankCost" })
            Label(name, upgrades.LockedItems, name);
        // Deactivated last, after its children and fields are in place; until it is activated,
        // nothing beneath it is found by name, tag or type.
        upgrades.UpgradePanel.SetActive(false);
    }

    public static void Cosmetics()
    {
        var camera = GameCamera();
        var shop = camera.AddComponent<CosmeticsManager>();
        GameObjects(camera);
        // HeadDefault holds its RawImage itself, while body and legs keep theirs on children of
        // the BodyDefaults and LegsDefaults containers.
        shop.headDefault = Make("HeadDefault");
        shop.headDefault.AddComponent<RawImage>();
        shop.bodyDefault = Make("BodyDefaults");
        foreach (var name in new[] { "BodyDefault", "LeftArmDefault", "RightArmDefault" })
            Make(name, shop.bodyDefault).AddComponent<RawImage>();
        shop.legsDefault = Make("LegsDefaults");
        foreach (var name in new[] { "RightLegDefault", "LeftLegDefault" })
            Make(name, shop.legsDefault).AddComponent<RawImage>();
        shop.headCostText = Label("HeadCost").gameObject;
        shop.bodyCostText = Label("BodyCost").gameObject;
        shop.legCostText = Label("LegCost").gameObject;
        shop.userClowneys = Label("UserClowneys").gameObject;
        shop.clownCost = Label("ClownCost").gameObject;
        shop.buyButton = Make("BuyButton");
        shop.buyButton.AddComponent<Image>();
        // Each price tag carries the Button that Program checks before tapping ShowAlienPanel,
        // plus an Icon child.
        shop.headPriceTag = PriceTag("HeadPriceTag");
        shop.bodyPriceTag = PriceTag("BodyPriceTag");
        shop.legPriceTag = PriceTag("LegPriceTag");
        // The AlienPanel field holds the active container AlienPanels; only the inner AlienPanel
        // child starts inactive.
        shop.AlienPanel = Make("AlienPanels");
        Make("AlienPanel", shop.AlienPanel).SetActive(false);
    }

    public static void Game()
    {
        var camera = GameCamera();
        // Populator is added after PlayerPrefsManager and GameManager, and ahead of the tutorial
        // scripts.
        var populator = camera.AddComponent<Populator>();
        var canvas = Make("Canvas");
        var tutorialPanel = Make("TutorialPanel", canvas);
        TutorialPages(camera, tutorialPanel);
        // The tutorial panel is hidden once built, while Tutorial on the camera still starts with
        // the rest.
        tutorialPanel.SetActive(false);
        camera.AddComponent<InGameTutorialScript>();
        camera.AddComponent<SpriteManager>();
        // With the canvas passed, Quit goes under Canvas; the returned SoundEffects object gets
        // SoundEffectScript.
        GameObjects(camera, canvas).AddComponent<SoundEffectScript>();

        // Built inside out: Cannon at (0, -4), then Clown at (0.2, -3.4) under it, then Player,
        // tagged Player, under Clown; positions are world positions, so each is given its own.
        var player = Make("Player", Make("Clown", Make("Cannon", y: -4), x: 0.2f, y: -3.4f), "Player", 0.2f, -3.4f);
        var movement = player.AddComponent<PlayerMovement>();
        player.AddComponent<Rigidbody2D>();
        // Lower than 1.5, so that the first bar that Populator places (y = -2.6) is clear of the clown in the cannon.
        player.AddComponent<BoxCollider2D>().size = new Vector2(1, 1.2f);
        // The parts sit under Player at its start point; the game-over parts below get a GameOver
        // prefix, so names such as Body and Fishbowl stay unique for the Find calls that follow.
        foreach (var part in new[] { "Head", "Body", "LeftArm", "RightArm", "LeftLeg", "RightLeg", "Fishbowl" })
            Make(part, player, x: 0.2f, y: -3.4f).AddComponent<SpriteRenderer>();
        GameObject.Find("Body").AddComponent<Rigidbody2D>().gravityScale = 0;
        // Head takes the Fishbowl's renderer, not the Head part's.
        movement.Head = GameObject.Find("Fishbowl").GetComponent<SpriteRenderer>();
        Make("GlowContainer").AddComponent<Animator>();

        var ui = Make("UI", canvas);
        foreach (var name in new[] { "AltitudeMeter", "Clock", "Clowney" })
            Label(name, ui, name);
        Label("RemainingAirTime", ui, "RemainingAirTime").gameObject.AddComponent<CanvasGroup>();
        // This Button is what Program checks before tapping RocketBoost; BoosterText stays
        // untagged and reaches RocketScript through its field.
        Make("BoosterButton", ui, "BoosterButton").AddComponent<Button>();
        var boosterText = Label("BoosterText", ui);
        Make("BirdSplat", ui, "BirdSplat").AddComponent<CanvasGroup>().alpha = 0;
        // Menu stays active with alpha 0 and scale (0, 0, 0), so its sliders can still be found.
        var menu = Make("Menu", canvas);
        menu.AddComponent<CanvasGroup>().alpha = 0;
        menu.transform.localScale = new Vector3(0, 0, 0);
        Make("MusicSlider", menu).AddComponent<Slider>();
        Make("SoundsSlider", menu).AddComponent<Slider>();
        var gameOver = Make("GameOver", canvas, "GameOver");
        gameOver.transform.localScale = new Vector3(0, 0, 1);
        foreach (var name in new[] { "clowneysamount", "totalamount", "unlocks", "unlocked" })
            Label(name, gameOver, name);
        Label("ClowneysTag", gameOver, "ClowneysTag").text = "Clowneys";
        Label("TotalTag", gameOver, "TotalTag").text = "Total";
        var clown = Make("GameOverClown", gameOver);
        foreach (var part in new[] { "Head", "Body", "LeftArm", "RightArm", "LeftLeg", "RightLeg" })
            Make("GameOver" + part, clown).AddComponent<RawImage>();
        var completed = Make("CompletedStage", canvas, "CompletedStage");
        completed.transform.localScale = new Vector3(0, 0, 1);

        var rocket = Make("Rocket", tag: "rocket");
        var rocketScript = rocket.AddComponent<RocketScript>();
        rocket.AddComponent<AudioSource>();
        rocketScript.System = rocket.AddComponent<ParticleSystem>();
        rocketScript.BoosterText = boosterText;

        // Templates are built under Prefabs, which is deactivated at the end, so they neither
        // start nor appear in lookups; Instantiate copies each with no parent and calls
        // SetActive(true), so the copies are live.
        var prefabs = Make("Prefabs");
        // The Moon sits at y 1000 with a collider of radius 3, and MoonController gets the
        // game-over clown, the stage panel and the Ufo template.
        var moon = Make("Moon", y: 1000);
        var moonController = moon.AddComponent<MoonController>();
        moon.AddComponent<CircleCollider2D>().radius = 3;
        moonController.GameOverClown = clown;
        moonController.DoneStage = completed;
        moonController.ufo = Make("Ufo", prefabs);
        // Without gravity, as UfoController keeps it.
        moonController.ufo.AddComponent<Rigidbody2D>().gravityScale = 0;
        moonController.ufo.AddComponent<UfoController>();

        var tub = Make("Tub", x: 4, y: -4.3f);
        // The Tub's particles field takes the system on the Tub itself; the Tub stands at (4,
        // -4.3) with a 2 by 1 collider.
        tub.AddComponent<Tub>().particles = tub.AddComponent<ParticleSystem>();
        tub.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
        // HighscoreText is a child of HighscoreLine, which Find then locates to add its script.
        Make("HighscoreText", Make("HighscoreLine")).AddComponent<TextMesh>();
        GameObject.Find("HighscoreLine").AddComponent<HighscoreLine>();

        populator.platform = Make("Platform", prefabs);
        populator.platform.AddComponent<SpriteRenderer>();
        populator.platform.AddComponent<BoxCollider2D>();
        populator.platform.AddComponent<BounceScript>();
        populator.platform.AddComponent<BounceClooneyScript>();
        populator.platform.AddComponent<TileController>();
        populator.trampoline = Make("Trampoline", prefabs);
        populator.trampoline.AddComponent<SpriteRenderer>();
        populator.clooney = Make("Clooney", prefabs);
        populator.clooney.AddComponent<CircleCollider2D>();
        populator.clooney.AddComponent<ClooneyController>();
        populator.clooney.AddComponent<BounceClooneyScript>();
        populator.cloud = Make("Cloud", prefabs);
        populator.cloud.AddComponent<SpriteRenderer>();
        populator.star = Make("Star", prefabs);
        populator.star.AddComponent<SpriteRenderer>();
        populator.baloon = Make("Baloon", prefabs);
        populator.baloon.AddComponent<SpriteRenderer>();
        populator.baloon.AddComponent<Rigidbody2D>().gravityScale = 0;
        populator.baloon.AddComponent<BoxCollider2D>();
        populator.baloon.AddComponent<BaloonController>();
        populator.fuelUp = Make("FuelUp", prefabs);
        populator.fuelUp.AddComponent<CircleCollider2D>();
        populator.fuelUp.AddComponent<FuelUpController>();
        populator.penguin = Make("Penguin", prefabs);
        populator.penguin.AddComponent<Rigidbody2D>();
        populator.penguin.AddComponent<BoxCollider2D>();
        populator.penguin.AddComponent<PenguinController>();
        populator.bubble = Make("AirBubble", prefabs);
        populator.bubble.AddComponent<CircleCollider2D>();
        populator.bubble.AddComponent<AirBubble>();
        prefabs.SetActive(false);
    }

    /// <summary>The Main Camera, with PlayerPrefsManager as its first script where the scene has one.</summary>
    private static GameObject Camera()
    {
        // Tagged MainCamera, so Camera.main finds it; it stands at z -10.
        var camera = Make("Main Camera", tag: "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        return camera;
    }

    private static GameObject GameCamera()
    {
        var camera = Camera();
        // Scripts get Awake and Start in the order they were added, so GameManager comes after
        // PlayerPrefsManager and ahead of anything a builder adds later.
        camera.AddComponent<PlayerPrefsManager>();
        camera.AddComponent<GameManager>();
        return camera;
    }

    /// <summary>What every scene with a GameManager has; answers its SoundEffects object.</summary>
    private static GameObject GameObjects(GameObject camera, GameObject canvas = null)
    {
        // AudioSource and AchievementProgress go on the camera; Quit, tagged Quit and at scale
        // zero, sits under the canvas, or at the root when no canvas is given.
        camera.AddComponent<AudioSource>();
        camera.AddComponent<AchievementProgress>();
        Make("Quit", canvas, "Quit").transform.localScale = new Vector3(0, 0, 0);
        var soundEffects = Make("SoundEffects");
        soundEffects.AddComponent<AudioSource>();
        return soundEffects;
    }

    private static void TutorialPages(GameObject camera, GameObject panel)
    {
        var tutorial = camera.AddComponent<Tutorial>();
        // Range(1, 11) yields pages 1 to 11; in this engine each Resources.Load gives a
        // placeholder named by its path, so no image is null.
        tutorial.Images = Enumerable.Range(1, 11).Select(i => Resources.Load<Sprite>("Tutorial/page_" + i)).ToArray();
        tutorial.Descriptions = Enumerable.Range(1, 11).Select(i => "Tutorial page " + i + " of 11").ToArray();
        tutorial.Objects = new GameObject[0];
        // The Panel field holds the TutorialImage child, not the panel passed in; the image and
        // the text start on page 1.
        tutorial.Panel = Make("TutorialImage", panel);
        tutorial.Panel.AddComponent<Image>().sprite = tutorial.Images[0];
        tutorial.Description = Label("TutorialText", panel).gameObject;
        tutorial.Description.GetComponent<Text>().text = tutorial.Descriptions[0];
    }

    private static GameObject PriceTag(string name)
    {
        var tag = Make(name);
        tag.AddComponent<RawImage>();
        tag.AddComponent<Button>();
        Make(name + "Icon", tag).AddComponent<Image>();
        return tag;
    }

    private static Text Label(string name, GameObject parent = null, string tag = null)
    {
        return Make(name, parent, tag).AddComponent<Text>();
    }

    private static GameObject Make(string name, GameObject parent = null, string tag = null, float x = 0, float y = 0)
    {
        // The new object joins Engine.Objects at once, so Find returns the earliest active match
        // in build order; the tag stays Untagged unless given, and the position is a world
        // position that parenting does not change.
        var o = new GameObject(name);
        if (tag != null)
            o.tag = tag;
        o.transform.position = new Vector3(x, y, 0);
        o.transform.parent = parent?.transform;
        return o;
    }
}
