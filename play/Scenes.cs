// The start's part of the engine: each scene built in code, as the engine's scene file would hold
// it, with the objects and inspector values the scripts expect. Materials and clips are blank
// placeholders.
using System.IO;
using Myscript;
using UnityEngine;

public static class Scenes
{
    /// <summary>The last game scene built (build index 0), and its background strip.</summary>
    public static GameManager game;
    public static CubeBG background;

    /// <summary>
    /// Every object is made before the script that refers to it, and each inspector reference is
    /// set here by hand.
    /// </summary>
    public static void Game()
    {
        Material dirt = new Material { name = "dirt" }, dirtSnowy = new Material { name = "dirt_snowy" }, snow = new Material { name = "snow" };
        // The prefabs holder is inactive, so every template under it (the stone, the block and the
        // three riders) is inactive in hierarchy and gets no Start, Update or physics; a copy made
        // with the three-argument Instantiate has no parent and its own active flag, so it is
        // active.
        var prefabs = new GameObject("prefabs");
        prefabs.SetActive(false);

        GameObject stone = Make("stone", prefabs, "Stone");
        stone.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
        GameObject block = Make("block", prefabs, "Ground");
        CubeRender cr = block.AddComponent<CubeRender>();
        cr.dirt = dirt; cr.dirt_snowy = dirtSnowy; cr.snow = snow;
        cr.blockhigh = 4; cr.subblockDown = 2; cr.subblockHigh = 3;
        cr.stone = stone;
        // Instantiate remaps this reference, so each copied chunk points at its own collider, as
        // the terrain test checks.
        cr.polygonCollider = block.AddComponent<PolygonCollider2D>();

        RiderManagrt riders = Make("riders", null, null).AddComponent<RiderManagrt>();
        riders.riders = new[] { Rider("horse", CharacterState.Horse, 5, prefabs), Rider("beetle", CharacterState.Beetle, 3, prefabs), Rider("tiger", CharacterState.Tigher, 7, prefabs) };

        music mm = Make("music", null, null).AddComponent<music>();
        mm.bgm = Make("bgm", mm.gameObject, null).AddComponent<AudioSource>();
        mm.rider = Make("rider", mm.gameObject, null).AddComponent<AudioSource>();
        mm.stone = Make("stone", mm.gameObject, null).AddComponent<AudioSource>();
        mm.horse = new AudioClip { name = "horse" };
        mm.beetle = new AudioClip { name = "beetle" };
        mm.tiger = new AudioClip { name = "tiger" };

        GameObject playerObject = Make("player", null, null);
        // The player starts inactive, so it takes no physics or Update until it is set active; the
        // start-button test finds it active 120 frames after GameStart.
        playerObject.SetActive(false);
        playerObject.AddComponent<Rigidbody2D>();
        Player player = playerObject.AddComponent<Player>();
        player.stateCart = Make("cart", playerObject, null);
        player.stateHorse = Make("horse", playerObject, null);
        player.stateBeetle = Make("beetle", playerObject, null);
        player.stateTiger = Make("tiger", playerObject, null);
        player.mm = mm;

        MapManager map = Make("map", null, null).AddComponent<MapManager>();
        map.block = block;
        // With five chunks, the tests take index 2 as the middle chunk.
        map.chunkLenth = 18;
        map.chunkCount = 5;
        map.home = Make("home", null, null);
        map.riderManagrt = riders;
        map.target = playerObject.transform;

        background = Make("background", null, null).AddComponent<CubeBG>();
        background.transform.position = new Vector3(-30, -10, 4);
        background.dirt = dirt; background.dirt_snowy = dirtSnowy; background.snow = snow;
        background.chunkLenth = 60; background.blockhigh = 6; background.subblockDown = 2; background.subblockHigh = 4;

        CameraManager camera = Make("camera", null, null).AddComponent<CameraManager>();
        camera.target = playerObject.transform;
        camera.cameraA = camera.gameObject.AddComponent<Animator>();

        StoneRail rail = Make("boulder", null, null).AddComponent<StoneRail>();
        rail.mapManager = map;
        rail.player = playerObject.transform;
        rail.speed = 6;
        // Speed and acceleration are the values the tests zero to hold the boulder back.
        rail.waitTime = 0;
        rail.speedAccele = 4;
        rail.finishPanel = Make("finish panel", null, null);
        // The finish panel starts hidden; the boulder test waits for it to show.
        rail.finishPanel.SetActive(false);

        // The game manager is made last, once everything it refers to exists, and replaces the
        // previous Scenes.game on each build.
        game = Make("game", null, null).AddComponent<GameManager>();
        game.player = player;
        game.cameraManager = camera;
        game.stoneRail = rail;
        game.mmm = mm;
        game.ui = Make("start panel", null, null);
    }

    /// <summary>One object holding JsonTest, reading the employees file.</summary>
    public static void Employees(string file)
    {
        // The whole file is read when the scene is built; JsonTest gets only its text.
        Make("employees", null, null).AddComponent<JsonTest>().jsonFile = new TextAsset(File.ReadAllText(file));
    }

    /// <summary>One object holding JsonNetworkTest and one holding JsonReader, on the same mesh file.</summary>
    public static void Meshes(string file)
    {
        var json = new TextAsset(File.ReadAllText(file));
        GameObject beetle = Make("beetle", null, null);
        // Each object gets an empty MeshFilter, the component the start's mesh mode reads back
        // after the first frame.
        beetle.AddComponent<MeshFilter>();
        JsonNetworkTest test = beetle.AddComponent<JsonNetworkTest>();
        test.jsonFile = json;
        test.beetle_m = new Material { name = "beetle_m" };
        test.beetle_face = new Material { name = "beetle_face" };
        GameObject reader = Make("reader", null, null);
        reader.AddComponent<MeshFilter>();
        reader.AddComponent<JsonReader>().jsonFile = json;
    }

    /// <summary>
    /// Rider templates go under the inactive prefabs holder, tagged "Rider"; each holds a body and
    /// a Rider2 set to its kind and minispeed.
    /// </summary>
    static GameObject Rider(string name, CharacterState kind, float minispeed, GameObject prefabs)
    {
        GameObject go = Make(name, prefabs, "Rider");
        go.AddComponent<Rigidbody2D>();
        Rider2 rider = go.AddComponent<Rider2>();
        rider.rider = kind;
        rider.minispeed = minispeed;
        return go;
    }

    static GameObject Make(string name, GameObject parent, string tag)
    {
        // A null tag is kept as is; with no parent the object stays at the top level.
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }
}
