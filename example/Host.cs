// The host's part, which Unity plays for the game: the two scenes and the prefabs, built in code
// with the scripts attached and wired (art stays blank placeholders), frames at a fixed step, and
// a user's actions handed to the scripts. The tests use these same scenes and actions.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Seconds per frame before Time.timeScale, so "wait 1.5" in Do becomes 1.5 / 0.1 = 15 frames,
    /// and the two frames after each action add 0.2 s more.
    /// </summary>
    public const float Step = 0.1f;

    /// <summary>Builds scene index (0 the menu, 1 the level) and runs a couple of frames.</summary>
    public static void Start(int scene)
    {
        // Removes every root not kept by DontDestroyOnLoad, then runs the scene builder registered
        // below under this index.
        Engine.LoadScene(scene);
        // The frames let each new script run Start and its first Updates before the first action
        // is played or the tree is read.
        Frames(2);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame(Step);
    }

    /// <summary>
    /// The GameObject constructor adds the object to Engine.Objects, so it is found by Find and
    /// FindGameObjectWithTag at once; a null parent leaves it a root.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        return made;
    }

    /// <summary>
    /// Each name gets its own object with a Button and a fresh T. Called from a prefab builder
    /// inside Engine.Building, wire sets the script's fields before any Awake runs.
    /// </summary>
    static void Buttons<T>(GameObject menu, Action<T> wire, params string[] names) where T : Component, new()
    {
        foreach (var name in names)
        {
            var button = Make(name, menu);
            button.AddComponent<Button>();
            wire(button.AddComponent<T>());
        }
    }

    // count items named prefix1, prefix2, ... under parent, each with the named children.
    static GameObject[] Items(GameObject parent, string prefix, int count, params string[] children) =>
        Enumerable.Range(1, count).Select(i =>
        {
            // Numbering starts at 1, so prefix "Car" with count 6 gives Car1 to Car6, each holding
            // one child per name in children.
            var item = Make(prefix + i, parent);
            foreach (var child in children) Make(child, item);
            return item;
        }).ToArray();

    static void Banner(string name, GameObject parent)
    {
        // Tree shows the Image as "image hidden", "image" or its sprite's size, depending on the
        // Image's state.
        var banner = Make(name, parent);
        banner.AddComponent<Button>();
        banner.AddComponent<Image>();
        banner.AddComponent<MyCrossPromotion>();
    }

    // A zone that switches on its parts' movers when the car's collider tagged col enters it.
    static void Zone<T>(GameObject level, string name, Action<T, GameObject[]> wire) where T : Component, new()
    {
        var zone = Make(name, level);
        zone.AddComponent<Collider>();
        // Two parts, named after the zone, for example MovingZonePart1 and MovingZonePart2.
        var parts = Items(zone, name + "Part", 2);
        // All three movers start disabled, so the parts stay still until a script enables them;
        // Engine.Frame skips disabled behaviours.
        foreach (var part in parts)
            foreach (var mover in new Behaviour[] { part.AddComponent<MyRotation>(), part.AddComponent<Xmove>(), part.AddComponent<SecndPingPongRotation>() })
                mover.enabled = false;
        wire(zone.AddComponent<T>(), parts);
    }

    /// <summary>
    /// Runs once, before Host is first used, and only registers builders: a scene runs when loaded,
    /// and a prefab only when Resources.Load wraps it and Object.Instantiate calls it.
    /// </summary>
    static Host()
    {
        Engine.Scenes[0] = () =>
        {
            Make("StartGame").AddComponent<StartGame>();
            // The built root is renamed after the last path segment plus "(Clone)", so it becomes
            // "MainMenu(Clone)", not "MainMenu".
            Object.Instantiate(Resources.Load("Menu/MainMenu"));
        };
        Engine.Scenes[1] = () =>
        {
            Make("GameManager", null, "GameManager").AddComponent<GameManager>();
            var fuelBar = Make("FuelBar", Make("HudMenu", null, "HudMenu"));
            fuelBar.AddComponent<UISprite>();
            fuelBar.AddComponent<fuel>();
            Make("MainCamera", null, "MainCamera").AddComponent<FollowTarget>();
            var sound = Make("SoundManager");
            sound.AddComponent<AudioSource>();
            var sounds = sound.AddComponent<SoundManager>();
            // The clips carry only a name, which AudioSource prints when it plays them.
            sounds.collision = new AudioClip { name = "collision" };
            sounds.winningSound = new AudioClip { name = "winning" };
            sounds.failSound = new AudioClip { name = "fail" };
        };
        Engine.Prefabs["Menu/MainMenu"] = () =>
        {
            var menu = Make("MainMenu", null, "MainMenu");
            Make("Skybox", menu).AddComponent<RotateSkybox>();
            Banner("MenuAds", Make("MenuAdsHolder", menu));
            return menu;
        };
        Engine.Prefabs["AdsManager"] = () =>
        {
            var manager = Make("AdsManager", null, "AdsManager");
            manager.AddComponent<AdsManager>();
            return manager;
        };
        Engine.Prefabs["Menu/QuitMenu"] = () =>
        {
            var menu = Make("QuitMenu", null, "QuitMenu");
            // The empty wiring leaves both QuitButtonListener scripts with their fields at their
            // defaults.
            Buttons<QuitButtonListener>(menu, listener => { }, "Quit", "Cancel");
            Banner("QuitMenuAd", menu);
            return menu;
        };
        Engine.Prefabs["Menu/VahicleSelection"] = () =>
        {
            var menu = Make("VahicleSelection", null, "VahicleSelection");
            var cars = Items(menu, "Car", 6, "Lock");
            // All four buttons' CarSelection scripts get the same six-car array.
            Buttons<CarSelection>(menu, selection => selection.CarArray = cars, "LeftButton", "RightButton", "Select", "back");
            Banner("SubMenuBanner", Make("SubMenuBannerHolder", menu));
            return menu;
        };
        Engine.Prefabs["Menu/LS"] = () =>
        {
            var menu = Make("LS", null, "LevelSelection");
            // Fifteen levels, as many as the per-level arrays in Constants hold.
            var levels = Items(menu, "Level", 15, "Preview", "Lock");
            Buttons<LevelSelection>(menu, selection => selection.LevelsArray = levels, "LeftButton", "RightButton", "play", "back");
            return menu;
        };
        Engine.Prefabs["Menu/Loading"] = () =>
        {
            var screen = Make("Loading");
            var loading = screen.AddComponent<Loading>();
            loading.loadingIconCircle = Make("Icon", screen).transform;
            loading.loadingBar = Make("Bar", screen).AddComponent<UISprite>();
            loading.loadingProgress = Make("Progress", screen).AddComponent<UILabel>();
            return screen;
        };
        // The key is built at registration, and the builder does not use i, so all six keys
        // Cars/Car1 to Cars/Car6 build the same car.
        for (int i = 1; i <= 6; i++) Engine.Prefabs["Cars/Car" + i] = () =>
        {
            var car = Make("Car", null, "Player");
            var control = car.AddComponent<MyCarControl>();
            control.checkPointSound = car.AddComponent<AudioSource>();
            control.checkPointSound.clip = new AudioClip { name = "checkpoint" };
            car.AddComponent<Rigidbody>();
            Make("Body", car).AddComponent<FreezRotation>();
            // Do "enter" finds this child by name and sends its Collider to the zone.
            Make("CarCollider", car, "col").AddComponent<Collider>();
            return car;
        };
        // The keys run from Levels/Level01 to Levels/Level09, then i = 10 gives Levels/Level010,
        // up to Levels/Level015.
        for (int i = 1; i <= 15; i++) Engine.Prefabs["Levels/Level0" + i] = () =>
        {
            var level = Make("Level");
            Make("ParkingLot", level).AddComponent<Collider>();
            // Each trigger is named and tagged after the same word, so "enter Sea" finds it by
            // name and a script can tell it by tag.
            foreach (var tag in new[] { "Sea", "Checkpoint", "Hurdle", "Car1Trigger", "Car2Trigger", "Car3Trigger", "TruckTrigger", "SuvTrigger", "TrailerTrigger" })
                Make(tag, level, tag).AddComponent<Collider>();
            Zone<Scriptall>(level, "MovingZone", (zone, parts) => zone.P1 = parts);
            Zone<chainenable>(level, "ChainZone", (zone, parts) => zone.P1 = parts);
            return level;
        };
        Engine.Prefabs["Menu/LevelClearMenu"] = () =>
        {
            var menu = Make("LevelClearMenu");
            // Star1 to Star3.
            menu.AddComponent<RatingManager>().stars = Items(menu, "Star", 3);
            return menu;
        };
        Engine.Prefabs["Menu/LevelFailedMenu"] = () =>
        {
            var menu = Make("LevelFailedMenu");
            menu.AddComponent<RatingManager>();
            Make("Accident", menu, "Accident");
            Make("TimeOut", menu, "TimeOut");
            return menu;
        };
    }

    /// <summary>Plays one user's action, then a couple of frames.</summary>
    public static void Do(string action)
    {
        // Empty entries are dropped, so extra spaces do no harm. Find matches only active objects
        // by exact name; a missing target is null and throws at its first use, and Program prints
        // that as "cannot".
        var words = action.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        // This is null in the menu scene; only "enter" and "hit" use it.
        var car = GameObject.FindGameObjectWithTag("Player");
        switch (words[0])
        {
            case "click": target.GetComponent<Button>().onClick.Invoke(); break;
            // Enum.Parse throws for any name but Escape. Engine.Frame clears keysUp at its end, so
            // the key is seen only during the first of the two frames below.
            case "key": Engine.KeyUp(Enum.Parse<KeyCode>(words[1])); break;
            // The first component on the target that implements the handler receives the event.
            case "press": target.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData()); break;
            case "release": target.GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData()); break;
            case "enter":
                // Sent both ways: the zone's scripts get the car's CarCollider, and the car's
                // scripts get the target's Collider. DontRequireReceiver keeps objects without a
                // handler from logging an error.
                target.SendMessage("OnTriggerEnter", car.transform.Find("CarCollider").GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
                car.SendMessage("OnTriggerEnter", target.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
                break;
            case "hit":
                // A third word names a direct child of the car, for example "hit Hurdle Body".
                // Without it, the car itself receives the collision.
                var part = words.Length > 2 ? car.transform.Find(words[2]).gameObject : car;
                part.SendMessage("OnCollisionEnter", new Collision(target), SendMessageOptions.DontRequireReceiver);
                break;
            // "wait 1.5" runs 15 frames, and with the two frames below Time.time advances 1.7 s.
            case "wait": Frames((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Step)); break;
            // An unregistered path still instantiates, as a blank placeholder object.
            case "open": Object.Instantiate(Resources.Load(words[1])); break;
            // With a fourth word the message carries that int, otherwise null. The default
            // RequireReceiver logs an error when no script on the target has the method.
            case "send": target.SendMessage(words[2], words.Length > 3 ? int.Parse(words[3]) : null); break;
            default: throw new ArgumentException("unknown action");
        }
        // Two frames after every action, so the scripts react before Tree is read.
        Frames(2);
    }

    /// <summary>The active objects as an indented tree, and the skybox's rotation.</summary>
    public static string Tree()
    {
        // Print recurses depth-first, two spaces per level; an inactive object hides its whole
        // subtree, even active children.
        var tree = new StringBuilder();
        void Print(Transform node, int depth)
        {
            var shown = node.gameObject;
            if (!shown.activeSelf) return;
            tree.Append(' ', depth * 2).Append(shown.name);
            if (shown.GetComponent<UILabel>() is { } label) tree.Append($" \"{label.text}\"");
            if (shown.GetComponent<UISprite>() is { } sprite) tree.Append($" fill {sprite.fillAmount:0.00}");
            if (shown.GetComponent<Image>() is { } image)
                tree.Append(!image.enabled ? " image hidden" : image.sprite is { } s ? $" sprite {s.rect.width}x{s.rect.height}" : " image");
            // This is the world position, printed only when it is not zero.
            if (!node.position.Equals(Vector3.zero)) tree.Append(" at " + node.position);
            tree.AppendLine();
            for (int i = 0; i < node.childCount; i++) Print(node.GetChild(i), depth + 1);
        }
        // Roots print in the order of Engine.Objects, which is creation order.
        foreach (var root in Engine.Roots) Print(root.transform, 0);
        // GetFloat gives 0 for a property never set.
        return tree.AppendLine($"skybox _Rotation {RenderSettings.skybox.GetFloat("_Rotation"):0.00}").ToString();
    }
}
