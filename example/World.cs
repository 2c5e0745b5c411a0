/*
 * Builds, in code, the objects and assets the game scripts expect, then hands them to Host. Build
 * names the two layers, registers BuildGameScene under the name "Game", and gives Host a callback
 * that builds the entry scene first and the assets second; that order lets Chapter00 read Dog
 * while the chapter is built. Node, Ui and Make create or reuse objects along slash paths, and the
 * other helpers wrap them for clips, buttons and positions.
 */
using System;
using Cinemachine;
using Doozy.Engine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.U2D;
using UnityEngine.UI;

/// <summary>
/// What Unity's scenes and prefabs would hold: the entry scene, the "Game" scene, the forms and
/// the Resources assets, built in code with the components, child paths and inspector values that
/// the scripts read.
/// </summary>
public static class World
{
    /// <summary>
    /// Layer numbers that Build names "Player" and "Border"; the player and the scene borders are
    /// put on them.
    /// </summary>
    public const int PlayerLayer = 8;
    public const int BorderLayer = 9;
    /// <summary>
    /// Set in BuildEntryScene; Chapter00 binds the dog bark to it.
    /// </summary>
    public static DogComonpent Dog;

    /// <summary>
    /// Builds the world; a PC build's inspector turns the joystick off.
    /// </summary>
    public static void Build(bool joystick = true)
    {
        LayerMask.SetName(PlayerLayer, "Player");
        LayerMask.SetName(BorderLayer, "Border");
        SceneManager.Register("Game", BuildGameScene);
        Host.Build(() =>
        {
            BuildEntryScene(joystick);
            BuildAssets();
        });
    }

    /// <summary>
    /// Makes the objects along a path under a parent (or at the root); the last one gets the
    /// components.
    /// </summary>
    public static GameObject Node(Transform parent, string path, params Type[] components)
    {
        return Make(parent, path, false, components);
    }

    /// <summary>
    /// Node for UI objects, which have RectTransforms.
    /// </summary>
    public static GameObject Ui(Transform parent, string path, params Type[] components)
    {
        return Make(parent, path, true, components);
    }

    static GameObject Make(Transform parent, string path, bool rect, Type[] components)
    {
        GameObject go = null;
        string[] parts = path.Split('/');
        for (int i = 0; i < parts.Length; i++)
        {
            // With no parent nothing is looked up, so the first part is always a new root object,
            // even if one of that name exists.
            Transform found = parent != null ? parent.Find(parts[i]) : null;
            // A new object gets a RectTransform only in Ui mode; a found one is reused as it is.
            go = found != null ? found.gameObject : new GameObject(parts[i], rect ? new[] { typeof(RectTransform) } : new Type[0]);
            if (found == null && parent != null)
            {
                // Only new objects are parented, with worldPositionStays false so their local
                // values stay as set.
                go.transform.SetParent(parent, false);
            }
            parent = go.transform;
        }
        // Components go on the last object only, and are added on every call, even to a found
        // object.
        foreach (var type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    public static T Get<T>(Transform parent, string path, params Type[] more) where T : Component
    {
        // The extra types are added before T; e.g. SoundComonpent gets its AudioSource first.
        return Node(parent, path, more).AddComponent<T>();
    }

    public static AudioClip Clip(string name, float seconds)
    {
        // Mono, 1000 samples per second: 60 s gives 60000 samples and 0.1 s gives 100; the cast
        // truncates fractions.
        return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
    }

    /// <summary>
    /// A UI button whose tap calls the method on the target, as the prefab's binding would.
    /// </summary>
    public static GameObject Button(Transform parent, string path, UnityEngine.Object target, string method, object argument = null)
    {
        var go = Ui(parent, path, typeof(Image), typeof(UnityEngine.UI.Button));
        // A persistent listener, so the binding behaves like one made in the inspector; the
        // argument goes to the method.
        go.GetComponent<UnityEngine.UI.Button>().onClick.AddPersistentListener(target, method, argument);
        return go;
    }

    public static void Position(GameObject go, float x, float y)
    {
        // Sets the local position with z forced to 0.
        go.transform.localPosition = new Vector3(x, y, 0);
    }

    static void BuildAssets()
    {
        string[] bgm = { "0", "1", "2", "3", "4" };
        foreach (var name in bgm)
        {
            // Five 60-second clips at "AudioClip/0" to "AudioClip/4".
            Resources.Add("AudioClip/" + name, Clip(name, 60));
        }
        var atlas = new SpriteAtlas { name = "CommonAltas" };
        atlas.sprites.Add(new Sprite { name = "blank" });
        Resources.Add("CommonAltas", atlas);
        Resources.Add("UIMain", BuildUIMain());
        Resources.Add("UIGame", BuildUIGame());
        Resources.Add("UIEnd", BuildUIEnd());
        // Built last among the assets; it needs Dog, which BuildEntryScene has already set.
        Resources.Add("Chapter/Chapter00", Chapter00.Build());
    }

    static void BuildEntryScene(bool joystick)
    {
        // isJoystick carries Build's flag, false when Main got "keyboard".
        Get<GameEntry>(null, "GameEntry").isJoystick = joystick;
        var main = Node(null, "MainScene", typeof(AudioSource));
        main.GetComponent<AudioSource>().clip = Clip("main", 60);
        main.GetComponent<AudioSource>().loop = true;
        // The main scene object starts inactive with its looping clip, and GameManager holds it.
        main.SetActive(false);
        Node(null, "GameManager", typeof(GameManager)).GetComponent<GameManager>().mainScene = main.transform;
        Node(null, "OkSDK", typeof(OkSDK));
        var framework = Node(null, "GameFramework").transform;
        Ui(framework, "UIComponent", typeof(UIComponent));
        Type[] plain =
        {
            typeof(DataSaveComponent), typeof(CameraComponent), typeof(PoolsComponent), typeof(LoadResourcesComponent),
            typeof(AnimationCurveComponent), typeof(AnimatorComponent), typeof(ChaptersComonpent), typeof(DogComonpent),
            typeof(DataTableComponent), typeof(SpriteComponent), typeof(Light2DComponent),
        };
        foreach (var type in plain)
        {
            // Each object is named after its component type, which is how Dog is found just below.
            Node(framework, type.Name, type);
        }
        Dog = framework.Find("DogComonpent").GetComponent<DogComonpent>();
        var sound = Get<SoundComonpent>(framework, "SoundComonpent", typeof(AudioSource));
        sound.audioSource = sound.GetComponent<AudioSource>();
        // Both audio sources loop.
        sound.audioSource.loop = true;
        var player = Get<PlayerComonpent>(framework, "PlayerComonpent", typeof(AudioSource));
        player.audioSource = player.GetComponent<AudioSource>();
        player.audioSource.loop = true;
        player.walk = Clip("walk", 1);
        player.run = Clip("run", 1);
        var say = Get<SayDialogComonpent>(framework, "SayDialogComonpent");
        say.font = new Font { name = "font" };
        say.click = Clip("click", 0.1f);
    }

    static void BuildGameScene()
    {
        Node(null, "Chapters");
        var player = Node(null, "Player", typeof(Rigidbody2D), typeof(CapsuleCollider2D), typeof(SpriteRenderer), typeof(Animator));
        // On layer 8, "Player", with rotation frozen so the body stays upright.
        player.layer = PlayerLayer;
        player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        player.GetComponent<CapsuleCollider2D>().size = new Vector2(0.5f, 1.5f);
        Node(player.transform, "shadow", typeof(SpriteRenderer));
        SayDialog(player.transform);
        var anim = player.GetComponent<Animator>();
        // Animation events fire just before each clip ends, e.g. TurnTo at 0.28 s of 0.3 s; radio
        // fires PlotComplete twice, at 0.98 s and 1.98 s.
        anim.AddClip("turn", 0.3f, "turn", Animator.At(0.28f, "TurnTo"));
        anim.AddClip("deepIdle", 2f, "deepIdle", Animator.At(1.98f, "OnDeepIdleEnd"));
        anim.AddClip("qishen", 1f, "qishen", Animator.At(0.98f, "PlotComplete"));
        anim.AddClip("telephone", 1f, "telephone", Animator.At(0.98f, "PlotComplete"));
        anim.AddClip("radio", 2f, "radio", Animator.At(0.98f, "PlotComplete"), Animator.At(1.98f, "PlotComplete"));
        player.AddComponent<PlayerController>();
        // Player and dog wait at x = -50, outside the ±10 scene bounds.
        player.transform.position = new Vector3(-50, 0, 0);

        var dog = Node(null, "Dog", typeof(DogEvent), typeof(Animator), typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(AudioSource));
        dog.GetComponent<AudioSource>().clip = Clip("bark", 0.5f);
        Node(dog.transform, "shadow", typeof(SpriteRenderer));
        // The bark event fires at 0 and completion at 0.5 s of a 0.6 s clip.
        dog.GetComponent<Animator>().AddClip("bark", 0.6f, "bark", Animator.At(0f, "OnBark"), Animator.At(0.5f, "OnPlotComplete"));
        dog.GetComponent<Animator>().AddClip("turn", 0.5f, "turn");
        dog.transform.position = new Vector3(-50, 0, 0);

        var cm = Node(null, "CM", typeof(CinemachineVirtualCamera), typeof(CinemachineFramingTransposer), typeof(CinemachineConfiner), typeof(CinemachineCollisionImpulseSource));
        // The camera stands 10 units back on z.
        cm.transform.position = new Vector3(0, 0, -10);
    }

    /// <summary>
    /// A speech bubble: the SayDialogs with its panel, text and continue arrow, and the tips.
    /// </summary>
    public static SayDialogController SayDialog(Transform owner)
    {
        var go = Node(owner, "SayDialog", typeof(AudioSource), typeof(Writers), typeof(WritersAudio));
        // The panel and tips start hidden; Continue is nested under the text.
        Ui(go.transform, "Panel", typeof(Image), typeof(VerticalLayoutGroup)).SetActive(false);
        Ui(go.transform, "Panel/Text", typeof(Text), typeof(LayoutElement));
        Ui(go.transform, "Panel/Text/Continue");
        Node(go.transform, "tips/talk");
        Node(go.transform, "tips/think");
        go.transform.Find("tips").gameObject.SetActive(false);
        var dialogs = go.AddComponent<SayDialogs>();
        dialogs.writers = go.GetComponent<Writers>();
        var controller = go.AddComponent<SayDialogController>();
        controller.sayDialogs = dialogs;
        // Sits 1.2 units above its owner.
        go.transform.localPosition = new Vector3(0, 1.2f, 0);
        return controller;
    }

    static GameObject Form(string name)
    {
        // Every form has a CanvasGroup, which Program.Blocked checks, and four border images under
        // "Border".
        var form = Ui(null, name, typeof(CanvasGroup), typeof(UIView));
        foreach (var side in new[] { "LeftBorder", "RightBorder", "TopBorder", "BottomBorder" })
        {
            Ui(form.transform, "Border/" + side, typeof(Image));
        }
        return form;
    }

    static GameObject BuildUIMain()
    {
        var form = Form("UIMain");
        var logic = form.AddComponent<UIMain>();
        Ui(form.transform, "window");
        Button(form.transform, "window/btn/btn_play", logic, "OnNew");
        Button(form.transform, "window/btn/btn_continue", logic, "OnContinue");
        Button(form.transform, "window/btn/btn_user", logic, "OpenUserCenter");
        // The age button shows the tips with true; close hides them with false.
        Button(form.transform, "window/btn/btn_age", logic, "ShowAge", true);
        Ui(form.transform, "window/ageTips", typeof(Image)).SetActive(false);
        Ui(form.transform, "window/ageTips/window/Scroll View/Viewport/Content");
        Button(form.transform, "window/ageTips/close", logic, "ShowAge", false);
        Ui(form.transform, "shadow", typeof(Image));
        // The startup images begin fully transparent.
        Ui(form.transform, "Startup/Image1", typeof(Image)).GetComponent<Image>().color = new Color(1, 1, 1, 0);
        Ui(form.transform, "Startup/Image2", typeof(Image)).GetComponent<Image>().color = new Color(1, 1, 1, 0);
        return form;
    }

    static GameObject BuildUIGame()
    {
        var form = Form("UIGame");
        var logic = form.AddComponent<UIGame>();
        Ui(form.transform, "JoyArea");
        Ui(form.transform, "Joystick", typeof(ETCJoystick));
        // Not a raycast target, so Program.Blocked does not count it as covering the form.
        Ui(form.transform, "Shadow", typeof(Image)).GetComponent<Image>().raycastTarget = false;
        // The interact button starts hidden.
        Button(form.transform, "Interact", logic, "OnInteract").SetActive(false);
        Ui(form.transform, "Interact/type", typeof(Animator));
        return form;
    }

    static GameObject BuildUIEnd()
    {
        var form = Form("UIEnd");
        var logic = form.AddComponent<UIEnd>();
        // Shadow and image start transparent, and the end text starts hidden.
        Ui(form.transform, "end/shadow", typeof(Image)).GetComponent<Image>().color = new Color(0, 0, 0, 0);
        Button(form.transform, "end/Image", logic, "End").GetComponent<Image>().color = new Color(1, 1, 1, 0);
        Ui(form.transform, "end/Image/Text", typeof(Text)).SetActive(false);
        return form;
    }
}
