/*
 * Builds the chapter's three mini-games under one object and registers the duel's flowchart
 * blocks. Build is called from Chapter00.Build with the chapter root; each game keeps its playable
 * UI under a "Game" child that starts hidden, and its buttons carry persistent listeners that call
 * the game with an index. The music game's note and click prefabs are made unparented and added to
 * Resources. Blocks must run after Build and after Chapter00's flowchart exists, since its
 * commands find MonstersGame under "MiniGame/MonstersGame" when they run.
 */
using System.Collections.Generic;
using DG.Tweening;
using Fungus;
using UnityEngine;
using UnityEngine.UI;
using static World;

/// <summary>
/// The chapter's "MiniGame" object: the music game with its note prefabs, the finger-guess game
/// and the boss duel, each with its "Game" child, and the duel's flowchart blocks.
/// </summary>
public static class MiniGames
{
    public static MiniGameController Build(Transform root)
    {
        var go = Node(root, "MiniGame", typeof(MiniGameController));
        // Placed 1000 units up, far from the scenes' 6-unit-high bounds.
        Position(go, 0, 1000);
        Music(go.transform);
        var guess = Node(go.transform, "FingerGuessGame").AddComponent<FingerGuessGame>();
        string[] hands = { "shitou", "jiandao", "bu" };
        for (int i = 0; i < hands.Length; i++)
        {
            // The hand buttons pass 0, 1 and 2 to Run in this order; the first call also creates
            // "Game".
            Button(guess.transform, "Game/" + hands[i], guess, "Run", i);
        }
        // The game's UI starts hidden.
        guess.transform.Find("Game").gameObject.SetActive(false);
        Monsters(go.transform);
        return go.GetComponent<MiniGameController>();
    }

    static T Area<T>(Transform game, string name, float x, float y, Vector2 size) where T : MonoBehaviour
    {
        var go = Ui(game, name, typeof(BoxCollider2D), typeof(Rigidbody2D));
        Position(go, x, y);
        go.GetComponent<RectTransform>().sizeDelta = size;
        // Sizing the RectTransform and the collider with the same vector keeps the visible area
        // and the trigger the same size.
        go.GetComponent<BoxCollider2D>().size = size;
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        // Kinematic, so physics does not move the area.
        go.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        return go.AddComponent<T>();
    }

    static void Music(Transform parent)
    {
        var music = Node(parent, "MusicGame").AddComponent<MusicGame>();
        music.type = MiniGameType.music;
        var game = Ui(music.transform, "Game").transform;
        music.bg = Ui(game, "bg").transform;
        foreach (var name in new[] { "bg1", "bg2", "bg3" })
        {
            Ui(music.bg, name, typeof(Image));
        }
        music.notePools = Ui(game, "notePools").transform;
        // Each pool root gets "pools" and "works" children.
        Ui(music.notePools, "pools");
        Ui(music.notePools, "works");
        music.effPools = Ui(game, "effPools").transform;
        Ui(music.effPools, "pools");
        Ui(music.effPools, "works");
        // Two 200-by-200 hit areas at (-300, 200) and (300, 200); both point back at the game.
        var left = Area<MusicArea>(game, "leftArea", -300, 200, new Vector2(200, 200));
        var right = Area<MusicArea>(game, "rightArea", 300, 200, new Vector2(200, 200));
        left.musicGame = music;
        right.musicGame = music;
        music.leftArea = left.GetComponent<BoxCollider2D>();
        music.rightArea = right.GetComponent<BoxCollider2D>();
        // The bottom strip is 1920 by 100 at the origin.
        var bottom = Area<MusicBottom>(game, "bottom", 0, 0, new Vector2(1920, 100));
        bottom.musicGame = music;
        music.bottom = bottom.GetComponent<RectTransform>();
        // The click buttons pass 0 for left and 1 for right to OnClick.
        music.leftClick = Button(game, "leftClick", music, "OnClick", 0).GetComponent<RectTransform>();
        music.rightClick = Button(game, "rightClick", music, "OnClick", 1).GetComponent<RectTransform>();
        music.tips = Ui(game, "tips", typeof(Text), typeof(CanvasGroup)).transform;
        music.notesPre = new List<Transform>();
        // Types run 1 to 9, so notesPre[0] is "note1", and Resources holds them as
        // "Chapter/notes/1" to "Chapter/notes/9".
        for (int type = 1; type <= 9; type++)
        {
            // Made with no parent, as prefabs outside the chapter.
            var note = Ui(null, "note" + type, typeof(Animator), typeof(AnimEvent));
            note.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
            // OnComplete fires at 0.28 s, just inside the 0.3 s clip.
            note.GetComponent<Animator>().AddClip("disappear", 0.3f, "disappear", Animator.At(0.28f, "OnComplete"));
            Ui(note.transform, "collider", typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().size = new Vector2(100, 100);
            note.AddComponent<MusicPoint>().rt = note.GetComponent<RectTransform>();
            Resources.Add("Chapter/notes/" + type, note);
            music.notesPre.Add(note.transform);
        }
        var click = Ui(null, "click", typeof(Animator), typeof(AnimEvent));
        click.GetComponent<Animator>().AddClip("click", 0.3f, null, Animator.At(0.28f, "OnComplete"));
        Resources.Add("Chapter/effects/click", click);
        music.effPre = click.transform;
        game.gameObject.SetActive(false);
    }

    static void Monsters(Transform parent)
    {
        var monsters = Node(parent, "MonstersGame").AddComponent<MonstersGame>();
        var game = Ui(monsters.transform, "Game").transform;
        // Rises from 0 at t = 0 to 1 at t = 0.5 and back to 0 at t = 1.
        monsters.animCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
        monsters.window = Ui(game, "window", typeof(DOTweenAnimation)).GetComponent<RectTransform>();
        monsters.shake = monsters.window.GetComponent<DOTweenAnimation>();
        monsters.shake.animationType = DOTweenAnimation.AnimationType.ShakePosition;
        monsters.shake.duration = 0.5f;
        // Shakes the window for half a second with strength 20 on x and y.
        monsters.shake.endValue = new Vector3(20, 20, 0);
        monsters.topshadow = Ui(game, "topshadow").GetComponent<RectTransform>();
        monsters.bottomshadow = Ui(game, "bottomshadow").GetComponent<RectTransform>();
        monsters.leftBorder = Ui(game, "leftBorder").GetComponent<RectTransform>();
        monsters.rightBorder = Ui(game, "rightBorder").GetComponent<RectTransform>();
        monsters.skill = Ui(game, "skill").transform;
        for (int i = 0; i < 3; i++)
        {
            // Skill buttons pass 0 to 2 to Run; the row starts hidden.
            Button(monsters.skill, "skill" + i, monsters, "Run", i);
        }
        monsters.skill.gameObject.SetActive(false);
        monsters.playerHp = Hp(game, "playerHp");
        monsters.roleHp = Hp(game, "roleHp");
        monsters.role1 = Ui(game, "role1", typeof(Image)).GetComponent<Image>();
        monsters.role1hand = Ui(game, "role1hand", typeof(Image)).GetComponent<Image>();
        monsters.role2 = Ui(game, "role2", typeof(Image)).GetComponent<Image>();
        monsters.handAnim = Ui(game, "hand", typeof(Animator)).GetComponent<Animator>();
        // Player effects animate the hand; role effects do not.
        monsters.playerEff = Effects(game, "playerEff", monsters, true);
        monsters.roleEff = Effects(game, "roleEff", monsters, false);
        monsters.roleinfo1Canvas = Ui(game, "roleinfo1", typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        monsters.roleinfo2Canvas = Ui(game, "roleinfo2", typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        monsters.skillCanvas = Ui(game, "skillCanvas", typeof(Image)).GetComponent<Image>();
        monsters.skillshadow = Ui(game, "skillshadow").GetComponent<RectTransform>();
        game.gameObject.SetActive(false);
    }

    static MonstersHp Hp(Transform game, string name)
    {
        var go = Ui(game, name);
        var hp = go.AddComponent<MonstersHp>();
        hp.hplabel = Ui(go.transform, "label", typeof(Image)).GetComponent<Image>();
        hp.hptext = Ui(go.transform, "text", typeof(Text)).GetComponent<Text>();
        return hp;
    }

    static List<MonstersEff> Effects(Transform game, string name, MonstersGame monsters, bool hand)
    {
        var list = new List<MonstersEff>();
        for (int i = 0; i < 3; i++)
        {
            var go = Ui(game, name + i);
            var eff = Ui(go.transform, "eff", typeof(MonstersEffEvent), typeof(Animator));
            // The run clip lasts 1 s and fires OnComplete at 0.98 s.
            eff.GetComponent<Animator>().AddClip("run", 1f, null, Animator.At(0.98f, "OnComplete"));
            eff.SetActive(false);
            var effect = go.AddComponent<MonstersEff>();
            effect.game = monsters;
            // Index 0 to 2 is cast to MonstersType, so each side gets one effect per type.
            effect.type = (MonstersType)i;
            effect.HandAnim = hand;
            list.Add(effect);
        }
        return list;
    }

    /// <summary>
    /// The duel's blocks: each hands a step back to MonstersGame, and waits on "monsters" where
    /// the game sets it.
    /// </summary>
    public static void Blocks()
    {
        // Resolved under the chapter root, where Build placed MiniGame.
        const string path = "MiniGame/MonstersGame";
        Command done = Chapter00.Do<MonstersGame>(path, m => m.OnComplete());
        // One WaitBool and one done command are shared by every block below.
        var wait = new WaitBool("monsters");
        Chapter00.Block("monsters_init", null, done);
        Chapter00.Block("monsters_ready", null, Chapter00.Do<MonstersGame>(path, m => m.ShowSkill()), wait, done);
        for (int i = 0; i < 3; i++)
        {
            // A skill block reports a step done, waits, hits the role for 3, waits, and reports
            // done again.
            Chapter00.Block("monsters_skill_" + i, null, done, wait, Chapter00.Do<MonstersGame>(path, m => m.HitRole(3)), wait, done);
            // A fresh local each pass: the lambda below captures it, whereas the shared loop
            // variable i would read 3 by the time a block runs. So "monsters_end_1" runs RunRole
            // with type 0.
            var skill = (MonstersType)i;
            Chapter00.Block("monsters_end_" + (i + 1), null, Chapter00.Do<MonstersGame>(path, m => m.RunRole(skill)), wait,
                Chapter00.Do<MonstersGame>(path, m => m.HitPlayer(2)), wait, done);
        }
        // The last block reports done, then starts OnGameComplete as a coroutine on the game.
        Chapter00.Block("monsters_complete", null, done, Chapter00.Do<MonstersGame>(path, m => m.StartCoroutine(m.OnGameComplete())));
    }
}
