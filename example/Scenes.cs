/*
 * Builds each scene's objects in code and fills the public fields that link the game's components
 * to one another, then hands each builder to Player under the name that SceneManager loads. Player
 * runs a builder at the start of a frame with waking held back, so no Awake runs while links are
 * still unset. Once the builder returns, Player wakes the roots and runs Start in that same frame.
 * The small helpers make a named object with an optional parent, a local position and an active
 * flag, and can attach a Text or an Image. Scripts read several children by index, so the order of
 * the Make calls matters as much as the names.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's three scenes, built in code as the engine would load them from its scene files:
/// each object, with the components and links that the scripts reach. Art is blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Registration order is the build order: Splash is 0, Home 1 and FruitArrow 2. These are
        // the indices that Application.LoadLevel and Application.loadedLevel use.
        Player.Register("Splash", Splash);
        Player.Register("Home", Home);
        Player.Register("FruitArrow", FruitArrow);
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        GameObject g = new GameObject(name);
        // The parent is set first because its setter keeps the world position, and the next line
        // then overwrites it, so x, y and z end up local to the parent.
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        // An inactive object hides its children too. During a load nothing is woken here either
        // way.
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, Transform parent, float fill = 1)
    {
        Image image = Make(name, parent).AddComponent<Image>();
        image.fillAmount = fill;
        return image;
    }

    /// <summary>
    /// A sprite is only a name here, and that name is what show prints for an Image.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    public static void Splash()
    {
        GameObject canvas = Make("Canvas");
        SplashScreen splash = canvas.AddComponent<SplashScreen>();
        splash.image = Picture("splash", canvas.transform);
        splash.image.sprite = Art("phone splash");
        splash.MiTab = Art("tablet splash");
        Make("ShowOfflineAdd").AddComponent<ShowOfflineAdd>();
        // Soundmanager reads its sources by child index.
        GameObject sounds = Make("Soundmanager");
        // List order is child index: "button click" is child 0 and "excellent" is child 8.
        foreach (string clip in new[] { "button click", "clock tick", "drag arrow", "shoot arrow", "fruit cut", "spare", "background music", "good", "excellent" })
        {
            Make(clip, sounds.transform).AddComponent<AudioSource>();
        }
        sounds.AddComponent<Soundmanager>();
        // Its Awake keeps the first instance across loads and destroys any later copy, so
        // returning to Splash adds no second one.
        Make("GoogleMobileAdsDemoScript1").AddComponent<GoogleMobileAdsDemoScript1>();
    }

    public static void Home()
    {
        Transform canvas = Make("Canvas").transform;
        HomeManager home = canvas.gameObject.AddComponent<HomeManager>();
        home.main_panel = Make("main_panel", canvas);
        // Starts hidden, with the three images built below it at fill 0.
        home.home_btnAnimations = Make("home_btnAnimations", home.main_panel.transform, active: false);
        home.home_btnAnimations.AddComponent<HomeBtnFilled>();
        for (int i = 0; i < 3; i++)
        {
            Picture("button " + (i + 1), home.home_btnAnimations.transform, 0);
        }
        home.level_mode_panel = Make("level_mode_panel", canvas, active: false);
        home.level_panel = Make("level_panel", canvas, active: false);
        home.level_panel.AddComponent<levelSelect>();
        // Each level button: child 0 its lock, child 1 its stars, of which child 0 shows none.
        Transform buttons = Make("levels", home.level_panel.transform).transform;
        // Ten levels, matching the ten entries of MainUtility.levelFruit.
        home.Levels = new GameObject[10];
        home.LockLevel = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // Two rows of five. x is i % 5 * 2 - 4, which gives -4 to 4 in steps of 2, and y is 1
            // for levels 1 to 5 and -1 after that. Level 7 (i = 6) sits at (-2, -1).
            home.Levels[i] = Make("level " + (i + 1), buttons, i % 5 * 2 - 4, i < 5 ? 1 : -1);
            home.Levels[i].AddComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
            // Made before the stars, so the lock is child 0 and the stars are child 1.
            home.LockLevel[i] = Make("lock", home.Levels[i].transform);
            Transform stars = Make("stars", home.Levels[i].transform).transform;
            for (int s = 0; s < 4; s++)
            {
                // Makes children "0 stars" to "3 stars"; only the first is active at the start.
                Make(s + " stars", stars, active: s == 0);
            }
        }
        home.exitpanel = Make("exitpanel", canvas, active: false);
        home.settingPanel = Make("settingPanel", canvas, active: false);
        home.sound = Picture("sound", home.settingPanel.transform);
        // Index 0 is the on art and index 1 the off art.
        home.soundOnOff = new[] { Art("sound on"), Art("sound off") };
        home.alertmsg = Make("alertmsg", canvas, active: false);
        Label("text", home.alertmsg.transform, "Complete the previous level first");
        home.loader = Make("loader", canvas, active: false);
        home.noConnection = Make("noConnection", canvas, active: false);
        Label("text", home.noConnection.transform, "No internet connection");
        home.adImage = Picture("adImage", canvas);
        // Picture takes no active flag, so the image is hidden after it is made.
        home.adImage.gameObject.SetActive(false);
        Make("Purchaser").AddComponent<Purchaser>();
    }

    // A result panel: child 0 holds the best score (1) and this round's (2); children 1 to 3, when
    // given, are stars whose child 0 fills.
    static GameObject Panel(string name, Transform parent, bool stars)
    {
        GameObject panel = Make(name, parent, active: false);
        Transform scores = Make("scores", panel.transform).transform;
        Label("title", scores, name);
        Label("best", scores, "0");
        Label("score", scores, "0");
        // With stars false the loop never runs. With true it adds "star 1" to "star 3" after the
        // scores child, each holding one "fill" image at 0.
        for (int i = 1; i <= 3 && stars; i++)
        {
            Picture("fill", Make("star " + i, panel.transform).transform, 0);
        }
        return panel;
    }

    public static void FruitArrow()
    {
        // The camera sits at z -9.32 looking along +z at the field on z 0. The MainCamera tag is
        // what Camera.main looks for.
        GameObject view = Make("Main Camera", z: -9.32f);
        view.tag = "MainCamera";
        view.AddComponent<Camera>();
        view.AddComponent<CaneraManager>();
        view.AddComponent<camMovement>();
        Make("sky", z: 20);
        Make("cloud", x: -5, y: 4).AddComponent<cloudMove>().speed = 0.01f;
        Make("cloud", x: 4, y: 3).AddComponent<cloudMove>().speed = 0.02f;

        // Prefabs wait under an inactive holder; Instantiate makes live copies of them.
        Transform prefabs = Make("prefabs", active: false).transform;
        GameObject arrow = Make("arrow", prefabs);
        arrow.tag = "Arrow";
        arrow.AddComponent<Renderer>();
        // The box is 1.5 long along x and thin in y and z.
        arrow.AddComponent<BoxCollider>().size = new Vector3(1.5f, 0.2f, 0.2f);
        arrow.AddComponent<rotateArrow>();
        GameObject burst = Make("fruit burst", prefabs);
        string[] kinds = { "apple", "orange", "watermelon" };
        GameObject[] fruits = new GameObject[kinds.Length];
        for (int i = 0; i < kinds.Length; i++)
        {
            // The half prefab comes first so that each whole fruit's CreateOnDestroy can point at
            // it, twice.
            GameObject half = Make(kinds[i] + " half", prefabs);
            half.tag = "Halffruit";
            half.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
            half.AddComponent<Rigidbody>();
            fruits[i] = Make(kinds[i], prefabs);
            fruits[i].tag = "Fruit";
            // Whole fruit are triggers with a Rigidbody, so touching any box gives OnTriggerEnter
            // rather than OnCollisionEnter.
            fruits[i].AddComponent<BoxCollider>().isTrigger = true;
            fruits[i].AddComponent<Rigidbody>();
            CreateOnDestroy pieces = fruits[i].AddComponent<CreateOnDestroy>();
            pieces.prefab = new[] { half, half };
            pieces.fruitBrack = burst;
        }

        Transform canvas = Make("Canvas").transform;
        Text best = Label("best", canvas, "0");
        Button pause = Make("pause", canvas).AddComponent<Button>();
        GameObject offer = Make("video offer", canvas, active: false);
        Label("text", offer.transform, "Watch a video to go on?");
        Transform ring = Make("ring", offer.transform).transform;
        Picture("back", ring);
        Picture("countdown", ring);
        GameObject congratulation = Make("congratulation", canvas, active: false);
        Label("text", congratulation.transform, "Congratulations! All levels done");
        GameObject loading = Make("loading", canvas, active: false);

        GameObject bow = Make("bow", x: -3.2f, y: -1);
        bowAndArrow1 archer = bow.AddComponent<bowAndArrow1>();
        archer.bowString = Make("bowString", bow.transform);
        archer.arrowPrefab = arrow;
        // Matches the "10" that the arrows label starts with below.
        archer.no_of_arrows = 10;
        archer.best = best;
        archer.PauseBun = pause;
        // Only the two winning panels get stars; the game-over panel has scores alone.
        archer.gameOverTXT = Panel("level complete", canvas, true);
        archer.gamecomplete_after10 = Panel("game complete", canvas, true);
        archer.gameoverdailog2 = Panel("game over", canvas, false);
        archer.ShowVideoAddDailog = offer;
        archer.congoDailog = congratulation;
        archer.loadingScreen = loading;

        Make("msgposition", x: 2, y: 2);
        GameObject praise = Make("praise", active: false);
        // The praise holder stays hidden, and every boundary's Destroyer gets this same object as
        // its comment.
        Make("text", praise.transform).AddComponent<TextMesh>();
        // Arrows land on the solid ground and right wall; fruit leave through the trigger above the
        // field and halves through the one below. All are deep, so tumbling halves still meet them.
        Ground("ground", 0, -9, 30, 1, false, praise);
        // Spans x 10 to 11, beyond the fruit spawn range of 0 to 8.
        Ground("right wall", 10.5f, 0, 1, 30, false, praise);
        Ground("top", 0, 8, 30, 1, true, praise);
        Ground("bottom", 0, -12, 30, 1, true, praise);

        MainUtility utility = Make("MainUtility").AddComponent<MainUtility>();
        utility.localScoreTXT = Label("score", canvas, "0");
        utility.ArrowCount = Label("arrows", canvas, "10");
        utility.fruits = fruits;
        // The aiming rays meet this box behind the field.
        Make("backdrop", z: 10).AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
        Make("GlowBalls").AddComponent<GlowBalls>();
    }

    static void Ground(string name, float x, float y, float width, float height, bool trigger, GameObject praise)
    {
        GameObject g = Make(name, x: x, y: y);
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, 100);
        box.isTrigger = trigger;
        g.AddComponent<Destroyer>().comment = praise;
    }
}
