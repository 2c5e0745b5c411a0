/*
 * Builds the chapter prefab in code and registers its flowchart blocks. Build makes the root
 * object with a ChaptersPlot listing the seven scenes, then the controller, flowchart, roles,
 * full-screen dialog, mini-games and scenes, and only after all of them the per-scene plots, which
 * look those objects up by path or type. The static root and flow fields are set early in Build
 * and read by every later helper, so the helpers work only during or after a Build call. Every
 * block made through Block ends by handing control back through FlowchartController.OnFlowEnd.
 */
using System;
using System.Collections.Generic;
using Fungus;
using UnityEngine;
using UnityEngine.UI;
using static World;

/// <summary>
/// The prefab Resources/Chapter/Chapter00: its controller and plots, flowchart blocks, roles,
/// mini-games and the seven scenes in story order.
/// </summary>
public static class Chapter00
{
    /// <summary>
    /// Story order: index i becomes plot point i + 1, and scene i's "02" exit leads to scene i + 1,
    /// so reordering this array changes both.
    /// </summary>
    static readonly Constant.Scene[] scenes =
    {
        Constant.Scene.lifadian, Constant.Scene.lifajie, Constant.Scene.jiuloujie, Constant.Scene.xiulijie,
        Constant.Scene.xiaoxuelu, Constant.Scene.caihuadi, Constant.Scene.hean,
    };

    /// <summary>
    /// Set by Build before anything else is made; prompts, roles, scenes and Scene lookups all
    /// resolve under it.
    /// </summary>
    static Transform root;
    /// <summary>
    /// The chapter's Flowchart, which Block adds every block to; it must be set before BuildPlots
    /// or MiniGames.Blocks run.
    /// </summary>
    static Flowchart flow;

    /// <summary>
    /// Order matters: the ChaptersController must exist before BuildRoles, whose prompts bind to
    /// it; the UISayDialogs and mini-games must exist before BuildPlots finds them with
    /// GetComponentInChildren; and every scene must be built before the plots look it up by name.
    /// </summary>
    public static GameObject Build()
    {
        var go = Node(null, "Chapter00", typeof(ChaptersPlot));
        root = go.transform;
        var plot = go.GetComponent<ChaptersPlot>();
        plot.plots = new List<Plot>();
        for (int i = 0; i < scenes.Length; i++)
        {
            // Points are one-based strings: lifadian gets "1" and hean gets "7".
            plot.plots.Add(new Plot { type = PlotType.scene, scene = scenes[i], point = (i + 1).ToString() });
        }
        var controller = go.AddComponent<ChaptersController>();
        controller.chaptersPlot = plot;
        var flowchart = Node(root, "Flowchart", typeof(FlowchartController), typeof(Flowchart), typeof(Character));
        flowchart.GetComponent<Character>().nameText = "me";
        flow = flowchart.GetComponent<Flowchart>();
        controller.flowchart = flowchart.GetComponent<FlowchartController>();
        controller.roleManager = BuildRoles();
        BuildUISayDialogs();
        controller.miniGame = MiniGames.Build(root);
        for (int i = 0; i < scenes.Length; i++)
        {
            BuildScene(i);
        }
        BuildPlots();
        return go;
    }

    /// <summary>
    /// A block of one placeholder line, then the calls, then FlowchartController.OnFlowEnd.
    /// </summary>
    public static void Block(string name, string speaker, params Command[] calls)
    {
        // The first command says the block's name in parentheses, so block "5" opens with "(5)";
        // the speaker is passed on as given, a path such as "Roles/lili/role" or null.
        var commands = new List<Command> { new Say("(" + name + ")", speaker) };
        commands.AddRange(calls);
        // Added after the given calls, so OnFlowEnd comes last in every block.
        commands.Add(new Call(f => f.GetComponent<FlowchartController>().OnFlowEnd()));
        flow.AddBlock(name, commands.ToArray());
    }

    public static Command Do<T>(string path, Action<T> call) where T : Component
    {
        // The path is resolved when the command runs, not now, relative to the flowchart's parent;
        // the flowchart sits directly under root, so "Scene/lifadian" names that scene under the
        // chapter root.
        return new Call(f => call(f.transform.parent.Find(path).GetComponent<T>()));
    }

    public static Command Control()
    {
        // Blocks end with this to give the player control back, passing true to
        // CanPlayerController.
        return new Call(f => f.GetComponent<FlowchartController>().CanPlayerController(true));
    }

    static Command PlayerDone()
    {
        // Goes through GameEntry.Player rather than a path, so it reaches the player, which lives
        // outside the chapter hierarchy.
        return new Call(() => GameEntry.Player.controller.PlotComplete());
    }

    /// <summary>
    /// The prompt over an interactable: its Act calls ChaptersController.DoInteract.
    /// </summary>
    static void Prompt(Transform owner)
    {
        var act = Node(owner, "act", typeof(SpriteRenderer), typeof(Act));
        act.GetComponent<Act>().actEvent = new UnityEngine.Events.UnityEvent();
        // Binds to the ChaptersController on root, so Prompt only works after Build has added that
        // controller.
        act.GetComponent<Act>().actEvent.AddPersistentListener(root.GetComponent<ChaptersController>(), "DoInteract");
        act.transform.localPosition = new Vector3(0, 1.5f, 0);
        // Hidden at first, 1.5 units above the owner.
        act.SetActive(false);
    }

    static BoxCollider2D Trigger(GameObject go, float width, float height)
    {
        var box = go.GetComponent<BoxCollider2D>() ?? go.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(width, height);
        return box;
    }

    /// <summary>
    /// The full-screen dialog: its writer with click sound, and the story text it finds.
    /// </summary>
    static void BuildUISayDialogs()
    {
        var go = Ui(root, "UISayDialogs", typeof(AudioSource), typeof(Writers), typeof(WritersAudio));
        Ui(go.transform, "Text", typeof(Text));
        go.AddComponent<UISayDialogs>();
    }

    static RoleManager BuildRoles()
    {
        var roles = Node(root, "Roles", typeof(RoleManager));
        // lili has one random line and can be talked to; muxi has none and cannot.
        Role(RoleID.lili, new Vector3(0.8f, -1.32f, 0), new List<RandomSay> { new RandomSay { say = "01", blend = 101 } }, true);
        Role(RoleID.muxi, new Vector3(3, -1.1f, 0), new List<RandomSay>(), false);
        return roles.GetComponent<RoleManager>();
    }

    static void Role(RoleID id, Vector3 basePos, List<RandomSay> says, bool canInteract)
    {
        // "Roles" already exists from BuildRoles, so this adds "Roles/lili" or "Roles/muxi"
        // beneath it; the enum's name becomes the object name that Xiaoxuelu's paths rely on.
        var go = Node(root, "Roles/" + id);
        var npc = Node(go.transform, "role", typeof(Animator), typeof(Rigidbody2D), typeof(Character), typeof(RoleEvent), typeof(SpriteRenderer));
        npc.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        npc.GetComponent<Character>().nameText = id.ToString();
        npc.GetComponent<Animator>().AddClip("turn", 0.5f, "turn");
        Prompt(npc.transform);
        // pos sits 0.8 units left of the role; the trigger child below carries the RoleCollider at
        // 1 by 3 units.
        Position(Node(npc.transform, "pos"), -0.8f, 0);
        Trigger(Node(npc.transform, "trigger", typeof(RoleCollider)), 1, 3);
        var say = SayDialog(npc.transform);
        // The role's Character speaks through its own bubble, not the full-screen dialog.
        npc.GetComponent<Character>().SetSayDialog = say.sayDialogs;
        var role = go.AddComponent<RoleController>();
        role.role = id;
        // Both roles are placed in xiaoxuelu.
        role.scene = Constant.Scene.xiaoxuelu;
        role.basePos = basePos;
        role.sayDialog = say;
        role.says = says;
        role.keyInteract = "";
        role.canInteract = canInteract;
    }

    /// <summary>
    /// A scene: its bounds, a Border at each end, entrance "01" and, but for the last, an open
    /// exit "02" to the next scene's "01".
    /// </summary>
    static void BuildScene(int index)
    {
        var go = Node(root, "Scene/" + scenes[index], typeof(PolygonCollider2D));
        // Bounds span 20 by 6 units centred on the scene: x from -10 to 10, y from -3 to 3.
        go.GetComponent<PolygonCollider2D>().points = new[] { new Vector2(-10, -3), new Vector2(10, -3), new Vector2(10, 3), new Vector2(-10, 3) };
        foreach (var side in new[] { -1, 1 })
        {
            var border = Node(go.transform, side < 0 ? "BorderL" : "BorderR", typeof(BoxCollider2D));
            border.layer = BorderLayer;
            border.GetComponent<BoxCollider2D>().size = new Vector2(0.2f, 6);
            // Each Border is 0.2 wide and 6 tall on the Border layer, centred at x = ±10.1, so its
            // inner edge meets the bounds at ±10.
            Position(border, side * 10.1f, 0);
        }
        var scene = go.AddComponent<SceneController>();
        scene.scene = scenes[index];
        // Entrance "01" sits at x = -9 with its inPos 1.5 to the right, at x = -7.5 in the scene.
        scene.exits = new List<ExitInteract> { Exit(go.transform, "01", -9) };
        Position(Node(scene.exits[0].transform, "inPos"), 1.5f, 0);
        // The last scene, hean, gets no "02", which is why Hean sets no exit on its plot.
        if (index + 1 < scenes.Length)
        {
            var exit = Exit(go.transform, "02", 9.4f);
            Trigger(exit.gameObject, 1, 6);
            exit.canInteract = true;
            exit.canExit = true;
            exit.toSceneID = scenes[index + 1];
            // Exit "02" of scene i leads to "01" of scene i + 1, e.g. lifadian's to lifajie's.
            exit.toExitID = "01";
            scene.exits.Add(exit);
        }
        // Every scene starts inactive; Scene still finds it, since Transform.Find also returns
        // inactive children.
        go.SetActive(false);
    }

    static ExitInteract Exit(Transform scene, string id, float x)
    {
        var go = Node(scene, id);
        Position(go, x, -1.2f);
        Trigger(go, 1, 6);
        Prompt(go.transform);
        // Exits sit 1.2 below centre, with limitPos half a unit to the exit's left.
        Position(Node(go.transform, "limitPos"), -0.5f, 0);
        var exit = go.AddComponent<ExitInteract>();
        exit.exitID = id;
        exit.roleID = "";
        exit.startPart = "";
        return exit;
    }

    public static Transform Scene(Constant.Scene scene)
    {
        // Finds a scene under root as "Scene/<name>"; before BuildScene has made that scene it
        // returns null.
        return root.Find("Scene/" + scene);
    }

    static T Plot<T>(Constant.Scene scene) where T : ScenePlot
    {
        var t = Scene(scene);
        var plot = t.gameObject.AddComponent<T>();
        // Makes the plot the SceneController's scenePlot, so a second call for the same scene
        // would replace that reference.
        t.GetComponent<SceneController>().scenePlot = plot;
        return plot;
    }

    static Transform At(Transform parent, string path, float x, float y, params Type[] components)
    {
        // Node reuses existing objects along the path, so At on an existing name repositions it
        // and adds the components again.
        var go = Node(parent, path, components);
        Position(go, x, y);
        return go.transform;
    }

    /// <summary>
    /// A scene's black overlay, clear until its plot fades it.
    /// </summary>
    static SpriteRenderer Shadow(Transform scene)
    {
        var shadow = At(scene, "shadow", 0, 0, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        // Black with zero alpha, so nothing shows until the plot raises it.
        shadow.color = new Color(0, 0, 0, 0);
        return shadow;
    }

    static ExitInteract ExitOf(Constant.Scene scene)
    {
        // Works only for scenes built with an exit "02", that is, all but hean.
        return Scene(scene).Find("02").GetComponent<ExitInteract>();
    }

    static void BuildPlots()
    {
        // The plot builders look up scenes, roles, the dialog and the mini-games, so this runs
        // after all of them exist; MiniGames.Blocks comes last.
        Lifadian();
        Lifajie();
        Jiuloujie();
        Xiulijie();
        Xiaoxuelu();
        Caihuadi();
        Hean();
        MiniGames.Blocks();
    }

    static void Lifadian()
    {
        const Constant.Scene s = Constant.Scene.lifadian;
        var scene = Scene(s);
        var plot = Plot<PlotLifadian>(s);
        plot.exit = ExitOf(s);
        plot.shadow = Shadow(scene);
        var phone = At(scene, "phone", 2, -0.5f, typeof(SpriteRenderer), typeof(Animator));
        plot.telephone = phone.GetComponent<SpriteRenderer>();
        plot.plotTrigger = At(scene, "trigger1", -3, -1.2f);
        plot.plotTrigger2 = At(phone, "trigger2", -0.5f, -0.7f);
        plot.plotTrigger3 = At(scene, "trigger3", -1, -1.2f);
        plot.plotCM = At(scene, "plotCM", 0, 0, typeof(PolygonCollider2D)).GetComponent<PolygonCollider2D>();
        plot.plotCM.points = new[] { new Vector2(-4, -3), new Vector2(4, 3) };
        plot.plotCMpos = At(scene, "plotCMpos", -2, 0);
        plot.chair = At(scene, "chair", -3, -1.2f, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        // The radio window is a UI object under the scene holding a shadow and two tape images,
        // hidden at first.
        plot.radioWindow = Ui(scene, "radioWindow").transform;
        Ui(plot.radioWindow, "shadow", typeof(Image));
        plot.leftTape = Ui(plot.radioWindow, "leftTape", typeof(Image)).transform;
        plot.rightTape = Ui(plot.radioWindow, "rightTape", typeof(Image)).transform;
        plot.radioWindow.gameObject.SetActive(false);
        // Clip gives 1000 samples a second, so this 3-second clip has 3000 samples and the tape
        // clip 10000.
        plot.radioClip = Clip("radio", 3);
        plot.tapeClip = Clip("tape", 10);
        plot.radioSource = At(scene, "radio", -1, 0, typeof(AudioSource), typeof(Character)).GetComponent<AudioSource>();
        // The radio speaks its block through the full-screen dialog.
        plot.radioSource.GetComponent<Character>().SetSayDialog = root.GetComponentInChildren<UISayDialogs>(true);
        plot.teleSource = At(phone, "ring", 0, 0, typeof(AudioSource)).GetComponent<AudioSource>();
        plot.teleSource.clip = Clip("ring", 2);
        // The ringing repeats for as long as the source plays.
        plot.teleSource.loop = true;
        // Do resolves this under the chapter root, so these blocks reach this scene's
        // PlotLifadian.
        string path = "Scene/" + s;
        Block("1000001_00", null, Do<PlotLifadian>(path, p => p.OnMusicGameReady()));
        // This block only reports the player's plot step done.
        Block("1000001_01", null, PlayerDone());
        // Spoken by the radio object, whose Character uses the full-screen dialog.
        Block("1000001_02", path + "/radio", Do<PlotLifadian>(path, p => p.OnRadioPolt()));
        Block("1000001_03", null, Do<PlotLifadian>(path, p => p.OnPlotComplete()));
    }

    static void Lifajie()
    {
        const Constant.Scene s = Constant.Scene.lifajie;
        var scene = Scene(s);
        var plot = Plot<PlotLifajie>(s);
        plot.exit = ExitOf(s);
        var dove = At(scene, "dove", 0, 2, typeof(Animator), typeof(SpriteRenderer)).gameObject.AddComponent<ItemPlot>();
        dove.anim = dove.GetComponent<Animator>();
        // The "on" clip fires OnPloting at its start.
        dove.anim.AddClip("on", 0.5f, "on", Animator.At(0f, "OnPloting", 0f));
        dove.plotPos = At(scene, "dovePos", 0, 0);
        // The dove moves between two path points, (0, 1) and (3, 1), at speed 1.5.
        dove.paths = new List<Transform> { At(scene, "path0", 0, 1), At(scene, "path1", 3, 1) };
        dove.speed = 1.5f;
        plot.dove = dove;
    }

    static void Jiuloujie()
    {
        const Constant.Scene s = Constant.Scene.jiuloujie;
        var scene = Scene(s);
        Plot<PlotJiuloujie>(s).exit = ExitOf(s);
        var item = At(scene, "item5", -4, -1.2f, typeof(SpriteRenderer));
        Trigger(item.gameObject, 2, 3);
        Prompt(item);
        Position(Node(item, "pos"), -0.8f, 0);
        var interact = item.gameObject.AddComponent<ItemInteract>();
        // Block "5" below carries the same id as this item's roleID.
        interact.roleID = "5";
        interact.startPart = "";
        interact.canInteract = true;
        Block("5", null, Control());
        var door = Exit(scene, "door2", 2);
        Trigger(door.gameObject, 2, 3);
        door.canInteract = true;
        door.roleID = "2";
        door.startPart = "a";
        // The block name joins this door's id "door2" and its startPart "a".
        Block("door2_a", null, Control());
        var story = At(scene, "story", 5, -1.2f, typeof(StoryController));
        // A half-unit-wide trigger, 5 units right of centre.
        Trigger(story.gameObject, 0.5f, 3);
        story.GetComponent<StoryController>().storyKey = "story";
        story.GetComponent<StoryController>().bolck = "story";
        story.GetComponent<StoryController>().moveToPos = At(story, "pos", 0.5f, 0);
        Block("1000001_story", null, Control());
    }

    static void Xiulijie()
    {
        const Constant.Scene s = Constant.Scene.xiulijie;
        Plot<PlotXiulijie>(s).exit = ExitOf(s);
        // The touch trigger sits 2.4 below centre.
        var touch = At(Scene(s), "touch", 0, -2.4f, typeof(ItemCollider));
        Trigger(touch.gameObject, 0.5f, 3);
        var bark = touch.GetComponent<ItemCollider>().collEvent = new UnityEngine.Events.UnityEvent();
        // Dog is set while the entry scene is built, which happens before this chapter is built,
        // so the listener gets the DogComonpent rather than null.
        bark.AddPersistentListener(Dog, "Bark");
    }

    static void Xiaoxuelu()
    {
        const Constant.Scene s = Constant.Scene.xiaoxuelu;
        var plot = Plot<PlotXiaoxuelu>(s);
        plot.exit = ExitOf(s);
        plot.plot = At(Scene(s), "plot", 0, 0);
        plot.bicycle = At(Scene(s), "bicycle", 5, -1.86f, typeof(SpriteRenderer));
        // The bicycle starts hidden.
        plot.bicycle.gameObject.SetActive(false);
        string path = "Scene/" + s;
        // These three blocks only complete the plot step; 05 and 07 below first run their own
        // event.
        foreach (var id in new[] { "04", "06", "08" })
        {
            Block("1000001_" + id, null, Do<PlotXiaoxuelu>(path, p => p.OnPlotComplete()));
        }
        Block("1000001_05", null, Do<PlotXiaoxuelu>(path, p => p.OnDogBark()), Do<PlotXiaoxuelu>(path, p => p.OnPlotComplete()));
        Block("1000001_07", null, Do<PlotXiaoxuelu>(path, p => p.OnBicycle()), Do<PlotXiaoxuelu>(path, p => p.OnPlotComplete()));
        var lili = "Roles/" + RoleID.lili;
        Command talkDone = Do<RoleController>(lili, r => r.InteractComplete());
        // (int)RoleID.lili turns the id into its number, so the names read as that number followed
        // by "_00" and "_01"; both end the talk, then return control.
        Block((int)RoleID.lili + "_00", lili + "/role", talkDone, Control());
        Block((int)RoleID.lili + "_01", lili + "/role", talkDone, Control());
    }

    static void Caihuadi()
    {
        const Constant.Scene s = Constant.Scene.caihuadi;
        var scene = Scene(s);
        var plot = Plot<PlotCaihuadi>(s);
        plot.exit = ExitOf(s);
        plot.shadow = Shadow(scene);
        plot.game = root.GetComponentInChildren<FingerGuessGame>(true);
        plot.points = new List<Transform>();
        // Five points 2 units apart, from x = -4.5 to 3.5, at the same height.
        float[] xs = { -4.5f, -2.5f, -0.5f, 1.5f, 3.5f };
        for (int i = 0; i < xs.Length; i++)
        {
            plot.points.Add(At(scene, "point" + i, xs[i], -0.815f));
        }
        plot.path = At(scene, "path", 0, 0);
        plot.twobirds = At(scene, "twobirds", 0, 2, typeof(Animator)).GetComponent<Animator>();
        plot.plotDialo = At(scene, "plotDialo", 0, 0);
        plot.speed = 1.5f;
        string path = "Scene/" + s;
        foreach (var id in new[] { "101", "103", "104", "106", "108" })
        {
            Block("1000001_" + id, null, Do<PlotCaihuadi>(path, p => p.OnPlotComplete()));
        }
        // The wait stands in for the player's hand clip, whose end calls PlotComplete, so the hand
        // that OnShowAnim shows after a second is held until the reset a second after that call.
        foreach (var id in new[] { "102", "105", "107" })
        {
            Block("1000001_" + id, null, Do<PlotCaihuadi>(path, p => p.OnShowAnim()), new Wait(2), PlayerDone(), Do<PlotCaihuadi>(path, p => p.OnPlotComplete()));
        }
        // Makes "1000001_1001" to "1000001_1004", each running OnBonusSceneComplete.
        for (int i = 1; i <= 4; i++)
        {
            Block("1000001_100" + i, null, Do<PlotCaihuadi>(path, p => p.OnBonusSceneComplete()));
        }
    }

    static void Hean()
    {
        const Constant.Scene s = Constant.Scene.hean;
        var scene = Scene(s);
        // hean has no "02" exit, so ExitOf would find nothing here and no exit is set.
        var plot = Plot<PlotHean>(s);
        plot.shadow = Shadow(scene);
        plot.game = root.GetComponentInChildren<MonstersGame>(true);
        plot.plotMove = At(scene, "plotMove", 0, 0);
        // Three targets: (-6, -1.6), (5, 0) and (5, 1).
        plot.plotPos = new List<Transform> { At(scene, "pos0", -6, -1.6f), At(scene, "pos1", 5, 0), At(scene, "pos2", 5, 1) };
        plot.boat = At(scene, "boat", 2.1f, -2, typeof(SpriteRenderer));
        plot.boat.gameObject.SetActive(false);
        // Makes "1000001_201" to "1000001_206".
        for (int i = 201; i <= 206; i++)
        {
            Block("1000001_" + i, null, Do<PlotHean>("Scene/" + s, p => p.OnPlotComplete()));
        }
    }
}
