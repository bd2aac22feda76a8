/*
 * Builds each scene's objects when Engine.LoadScene runs the builder registered under its name.
 * GM_se gets the game manager with its sound clips and the loading bar. Soccer_se gets the camera,
 * ball, kicker, goal, canvas and every field Ball_st reads. The builders run while the engine
 * holds back waking, so all fields are set before any Awake. Objects handed to Engine.Prefab leave
 * the live list and reach play only as Instantiate copies.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes as Unity would load them: objects, components and the inspector values
/// that the scripts read. Art and sound are blank named placeholders; prefabs stay out of the
/// running scene.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The object joins the live list as it is constructed; an inactive node hides its whole
    /// subtree from Find, FindObjectOfType and frame messages.
    /// </summary>
    static GameObject Node(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new() =>
        Node(name, parent, active).AddComponent<T>();

    /// <summary>
    /// Builds items for indexes 0 to 5: Six(i =&gt; i * 100) gives 0, 100, 200, 300, 400, 500.
    /// </summary>
    static List<T> Six<T>(System.Func<int, T> item) => Enumerable.Range(0, 6).Select(item).ToList();

    public static void GM_se()
    {
        var manager = Node("GameManager");
        manager.AddComponent<AudioSource>();
        var gm = manager.AddComponent<GameManager_st>();
        gm.KickSound = new AudioClip { name = "Kick" };
        gm.LockSound = new AudioClip { name = "Lock" };
        gm.ButtonSound = new AudioClip { name = "Button" };
        gm.GoalSound = new AudioClip { name = "Goal" };
        var canvas = Node("LoadingCanvas");
        canvas.AddComponent<GM_LoadingUI_st>().sl = Add<Slider>("LoadingBar", canvas.transform);
    }

    public static void Soccer_se()
    {
        // The MainCamera tag is how Camera.main finds this camera.
        Add<Camera>("Main Camera").gameObject.tag = "MainCamera";
        var ball = Node("Ball");
        ball.tag = "Ball_tag";
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<SphereCollider>();
        ball.AddComponent<MeshRenderer>();
        var kicker = Add<Animator>("Kicker");
        // Child order is read by index: Player.State takes the Kicker's child 0 (KickerBody) and
        // that node's child 1 (Shirt) as the worn cloth.
        var body = Node("KickerBody", kicker.transform);
        Node("Armature", body.transform);
        Add<SkinnedMeshRenderer>("Shirt", body.transform);
        // These tags let the host's trigger command find the objects, as in "trigger Goal_tag".
        Add<Collider>("Goal").gameObject.tag = "Goal_tag";
        Add<Collider>("Net").gameObject.tag = "Net_tag";

        var st = ball.AddComponent<Ball_st>();
        st.Admanager = Add<Example>("AdManager");
        st.JulyKickControl = kicker;
        st.UI = Canvas(st);
        // The markers, arrow, trail and fire start inactive and stay hidden until a script
        // activates them; until then State prints "arrow: hidden".
        st.LockLarge = Node("LockLarge", null, false).transform;
        st.LockSmall = Node("LockSmall", null, false).transform;
        st.KickDirArrow = Node("Arrow", null, false).transform;
        st.KickPath = Add<TrailRenderer>("PathTrail", null, false);
        st.Fire = Node("Fire", null, false);
        st.ManWallHold = Node("WallHolder").transform;
        st.RotateShow = Node("DisplayModel").transform;
        st.ArrowColor = new Material { name = "ArrowGlow" };

        var standard = Node("StandardScene");
        for (int i = 0; i < 3; i++) Node("Part" + i, standard.transform);
        var goal = Node("GoalFrame", standard.transform);
        Node("Posts", goal.transform);
        var nets = Node("Nets", goal.transform);
        for (int i = 0; i < 4; i++) Add<Cloth>("Net" + i, nets.transform);
        st.Scene_std = standard;
        st.Scene_ice = Node("IceScene");
        st.Scene_mo = Node("DarkScene");
        var wall = Node("Wall");
        wall.AddComponent<ManWell>();
        wall.AddComponent<Collider>();
        // Three kinematic men; State reads isKinematic of children 0 to 2.
        for (int i = 0; i < 3; i++) Add<Rigidbody>("Man" + i, wall.transform).isKinematic = true;
        st.ManWall = wall;
        st.BallTrailOBJ = Add<TrailRenderer>("BallTrail").gameObject;
        // These five objects and all their children leave the live list. Until a script
        // instantiates one, Find and FindObjectOfType miss it, and State reports "wall: none".
        foreach (var prefab in new[] { standard, st.Scene_ice, st.Scene_mo, wall, st.BallTrailOBJ }) Engine.Prefab(prefab);

        st.ClothList = Six(i => new Material { name = "Cloth" + i });
        st.BallList = Six(i => new Material { name = "Ball" + i });
        st.OtherList = new List<float> { 1.0f, 1.5f };
        st.ClothIcon = Six(i => new Sprite { name = "ClothIcon" + i });
        st.BallIcon = Six(i => new Sprite { name = "BallIcon" + i });
        st.OtherIcon = new List<Sprite> { new Sprite { name = "OtherIcon0" }, new Sprite { name = "OtherIcon1" } };
        // Prices follow the index: cloth i costs i * 100 (0 to 500) and ball i costs i * 50 (0 to
        // 250).
        st.ClothPrice = Six(i => i * 100);
        st.BallPrice = Six(i => i * 50);
        st.OtherPrice = new List<int> { 0, 300 };
        st.BOX_own = new Sprite { name = "BoxOwn" };
        st.BOX_sell = new Sprite { name = "BoxSell" };
        st.BOX_select = new Sprite { name = "BoxSelect" };
    }

    /// <summary>The twelve children that Ball_st finds by index.</summary>
    static Transform Canvas(Ball_st ball)
    {
        // Each child's place in this order is its index under Canvas: 0 WinDisplay, 1 CubeMenu, 2
        // GoldPanel, 3 to 5 Panel3 to Panel5, 6 SettingPanel, 7 Store, 8 Panel8, 9 Countdown, 10
        // LevelPanel, 11 Tutorial. Inserting a child shifts every later index.
        var ui = Node("Canvas").transform;
        Node("WinDisplay", ui, false);
        Node("CubeMenu", ui);
        Add<Text>("GoldText", Node("GoldPanel", ui, false).transform);
        Node("Panel3", ui);
        Node("Panel4", ui);
        Node("Panel5", ui);
        var settings = Node("SettingPanel", ui, false).transform;
        Add<Image>("SoundMark", settings);
        Add<Image>("VibrateMark", settings);
        var store = Node("Store", ui, false).transform;
        // Store children by index: Box0 to Box5 (each holding an Icon image), then BuyPanel 6,
        // BuyButton 7 with its Price text, EquipButton 8, and the three tabs 9 to 11.
        for (int i = 0; i < 6; i++) Add<Image>("Icon", Add<Image>("Box" + i, store).transform);
        Node("BuyPanel", store);
        Add<Text>("Price", Node("BuyButton", store).transform);
        Node("EquipButton", store);
        foreach (var tab in new[] { "ClothTab", "BallTab", "OtherTab" }) Node(tab, store);
        Node("Panel8", ui);
        var countdown = Add<Text>("Countdown", ui, false).transform;
        var scores = Node("Scores", Node("ResultPanel", countdown, false).transform).transform;
        Add<Text>("Score", scores);
        Add<Text>("Best", scores);
        Add<Text>("LevelText", Node("LevelPanel", ui, false).transform);
        // The tutorial starts inactive, so the engine wakes it only once something activates it;
        // until then the host's "click ClickButton" finds nothing.
        var tutorial = Add<tutorial>("Tutorial", ui, false);
        tutorial.ctl = ball;
        Node("Page1", tutorial.transform);
        Node("Page2", tutorial.transform);
        return ui;
    }
}
