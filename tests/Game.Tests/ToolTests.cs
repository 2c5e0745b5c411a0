/*
 * Exercises standalone tools and components one at a time: startup image fades, the object pools,
 * the common sprite atlas, the TestAudio and TestScene behaviours, the frame-rate setter,
 * post-effect material creation and the global 2D light lookup. Each test builds only the nodes it
 * needs, through Node or Host.Build, then advances time with Host.Run or Host.Frame. It checks
 * alphas, parents, active flags, audio position and volume, and control.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.U2D;
using UnityEngine.UI;
using Xunit;

public class ToolTests : Engine
{
    /// <summary>
    /// The key is down for exactly one frame and then up, so behaviours that read the key see one
    /// press.
    /// </summary>
    static void Press(KeyCode key)
    {
        Host.Key(key, true);
        Host.Frame();
        Host.Key(key, false);
    }

    [Fact]
    public void StartupImagesFadeInAndOutInTurnThenSwitchOff()
    {
        World.Build();
        Host.Run(0.5f);
        var form = UIMain.inst;
        var first = form.Startup.transform.GetChild(0).GetComponent<Image>();
        var second = form.Startup.transform.GetChild(1).GetComponent<Image>();
        // Starting at image 0: by 1.25 s it is fully shown. By 3.75 s it has faded out and the
        // second image is fully shown. By 5.25 s the second has faded too and the Startup object
        // is switched off.
        form.StartupImage(0);
        Host.Run(1.25f);
        Assert.Equal(1f, first.color.a, 3);
        Assert.Equal(0f, second.color.a);
        Host.Run(2.5f);
        Assert.Equal(0f, first.color.a, 3);
        Assert.Equal(1f, second.color.a, 3);
        Host.Run(1.5f);
        Assert.Equal(0f, second.color.a, 3);
        Assert.False(form.Startup.activeSelf);
    }

    [Fact]
    public void PoolsReuseTheOldestIdleItemAndADestroyedTypeCanBeAddedAgain()
    {
        var pools = Node("Pools", null, typeof(PoolsComponent)).GetComponent<PoolsComponent>();
        var prefab = Node("note");
        Resources.Add("note", prefab);
        var inUse = Node("inUse").transform;
        var idle = Node("idle").transform;
        pools.AddPools(PoolsType.music, inUse, idle, prefab.transform);
        var a = pools.GetPools(PoolsType.music);
        var b = pools.GetPools(PoolsType.music);
        // a and then b go back idle in that order, and the next get returns a, the one that has
        // been idle longest.
        pools.PutPools(PoolsType.music, a);
        pools.PutPools(PoolsType.music, b);
        // A returned item is deactivated and moved under the idle parent, and a get reactivates it
        // and moves it under inUse.
        Assert.False(a.gameObject.activeSelf);
        Assert.Same(idle, b.parent);
        Assert.Same(a, pools.GetPools(PoolsType.music));
        Assert.True(a.gameObject.activeSelf);
        Assert.Same(inUse, a.parent);
        // CleanPools returns the in-use item too, so a, taken again above, ends up idle with b.
        pools.CleanPools(PoolsType.music);
        Assert.False(a.gameObject.activeSelf || b.gameObject.activeSelf);
        Assert.Same(idle, a.parent);

        pools.AddDifferentPools(PoolsType.eff, inUse, idle);
        var hit = pools.GetDifferentPools(PoolsType.eff, "hit", prefab.transform);
        // The type's registration goes at once, but its item is destroyed only after the frame.
        // The null check therefore follows Host.Frame and relies on Unity's == reporting destroyed
        // objects as null.
        pools.DestroyDifferentPools(PoolsType.eff);
        Assert.False(pools.HasDifferentPools(PoolsType.eff));
        Host.Frame();
        Assert.True(hit == null);
        var other = Node("other").transform;
        // Adding the type again with a new in-use parent works, and new items go under that
        // parent.
        pools.AddDifferentPools(PoolsType.eff, other, idle);
        Assert.Same(other, pools.GetDifferentPools(PoolsType.eff, "hit", prefab.transform).parent);
    }

    [Fact]
    public void DifferentPoolsReuseIdlesOnlyUnderTheirOwnKey()
    {
        var pools = Node("Pools", null, typeof(PoolsComponent)).GetComponent<PoolsComponent>();
        var prefab = Node("eff");
        Resources.Add("eff", prefab);
        pools.AddDifferentPools(PoolsType.eff, Node("inUse").transform, Node("idle").transform);
        var hit = pools.GetDifferentPools(PoolsType.eff, "hit", prefab.transform);
        pools.PutDifferentPools(PoolsType.eff, "hit", hit);
        // An idle "hit" item is not handed out for "miss"; a fresh clone is made instead.
        Assert.NotSame(hit, pools.GetDifferentPools(PoolsType.eff, "miss", prefab.transform));
        Assert.Same(hit, pools.GetDifferentPools(PoolsType.eff, "hit", prefab.transform));
        var stray = Node("stray").transform;
        // Putting an object back under a key that was never taken leaves it untouched and still
        // active.
        pools.PutDifferentPools(PoolsType.eff, "never", stray);
        Assert.True(stray.gameObject.activeSelf);
    }

    [Fact]
    public void SpriteComponentFindsSpritesInTheCommonAtlas()
    {
        // This component is made before the atlas is registered, and it keeps returning null for
        // leaf afterwards. The one made after registration finds it.
        var bare = Node("Sprite", null, typeof(SpriteComponent)).GetComponent<SpriteComponent>();
        var leaf = new Sprite { name = "leaf" };
        var atlas = new SpriteAtlas();
        atlas.sprites.Add(leaf);
        Resources.Add("CommonAltas", atlas);
        var sprites = Node("Sprite", null, typeof(SpriteComponent)).GetComponent<SpriteComponent>();
        Assert.Same(leaf, sprites.GetSprite(AtlasType.Common, "leaf"));
        Assert.Null(sprites.GetSprite(AtlasType.Common, "rock"));
        Assert.Null(bare.GetSprite(AtlasType.Common, "leaf"));
    }

    [Fact]
    public void TestAudioLeftArrowSeeksBackToZeroAndSpaceFadesToPause()
    {
        AudioSource source = null;
        Text label = null;
        Host.Build(() =>
        {
            var go = Node("TestAudio", null, typeof(AudioSource), typeof(TestAudio));
            source = go.GetComponent<AudioSource>();
            // A 20 s clip: 20000 samples at 1000 Hz.
            source.clip = AudioClip.Create("song", 20000, 1, 1000, false);
            label = Node("time", go.transform, typeof(Text)).GetComponent<Text>();
            go.GetComponent<TestAudio>().audioSource = source;
            go.GetComponent<TestAudio>().text = label;
        });
        source.Play();
        Host.Run(7f);
        // At 7 s, left goes back 5 s to about 2 s. A second press from about 2 s stops at 0, and
        // the label then reads current:length as 0.0:20.0.
        Press(KeyCode.LeftArrow);
        Assert.InRange(source.time, 2f, 2.1f);
        Press(KeyCode.LeftArrow);
        Assert.Equal("0.0:20.0", label.text);
        // Space fades the volume down over about 2 s while still playing, then pauses with the
        // volume at 0.
        Press(KeyCode.Space);
        Host.Run(1f);
        Assert.True(source.isPlaying);
        Assert.InRange(source.volume, 0.1f, 0.9f);
        Host.Run(1.1f);
        Assert.False(source.isPlaying);
        Assert.Equal(0f, source.volume);
    }

    [Fact]
    public void TestAudioRightArrowSkipsButNotPastTheEndAndSpaceResumesAtFullVolume()
    {
        AudioSource source = null;
        Host.Build(() =>
        {
            var go = Node("TestAudio", null, typeof(AudioSource), typeof(TestAudio));
            source = go.GetComponent<AudioSource>();
            // A 10 s clip. Right skips 5 s from 0 to 5, and a second press leaves it at 5 because
            // the skip would reach the end.
            source.clip = AudioClip.Create("song", 10000, 1, 1000, false);
            go.GetComponent<TestAudio>().audioSource = source;
            go.GetComponent<TestAudio>().text = Node("time", go.transform, typeof(Text)).GetComponent<Text>();
        });
        Press(KeyCode.RightArrow);
        Assert.Equal(5f, source.time);
        Press(KeyCode.RightArrow);
        Assert.Equal(5f, source.time);
        source.volume = 0f;
        // Space on a source that is not playing resumes it and restores full volume, even from 0.
        Press(KeyCode.Space);
        Assert.True(source.isPlaying);
        Assert.Equal(1f, source.volume);
    }

    [Fact]
    public void TestSceneSwitchesAreaBehindTheFadeAndIgnoresASecondSwitch()
    {
        TestScene scene = null;
        GameObject lifadian = null;
        GameObject caihuadi = null;
        GameObject lifajie = null;
        CinemachineConfiner confiner = null;
        Host.Build(() =>
        {
            var player = Node("Player", null, typeof(PlayerController));
            World.SayDialog(player.transform);
            GameEntry.Player = Node("PlayerComponent", null, typeof(PlayerComonpent)).GetComponent<PlayerComonpent>();
            lifadian = Node("lifadian", null, typeof(PolygonCollider2D));
            caihuadi = Node("caihuadi", null, typeof(PolygonCollider2D));
            lifajie = Node("lifajie", null, typeof(PolygonCollider2D));
            caihuadi.SetActive(false);
            lifajie.SetActive(false);
            var cm = Node("CM", null, typeof(CinemachineVirtualCamera), typeof(CinemachineConfiner));
            confiner = cm.GetComponent<CinemachineConfiner>();
            scene = Node("TestScene", null, typeof(TestScene)).GetComponent<TestScene>();
            scene.player = player.transform;
            scene.shadow = Node("shadow", null, typeof(Image)).GetComponent<Image>();
            scene.shadow.color = new Color(0, 0, 0, 0);
            scene.curTf = lifadian.transform;
            scene.caihuadi = caihuadi.transform;
            scene.lifadian = lifadian.transform;
            scene.lifajie = lifajie.transform;
            scene.cm = cm.GetComponent<CinemachineVirtualCamera>();
        });
        GameEntry.Player.AfterSceneLoad();
        GameEntry.Player.controller.CanController(true);
        // The switch to caihuadi starts, and half a second later the switch to lifajie is ignored
        // because the first is still running.
        scene.ToCaihuadi();
        Host.Run(0.5f);
        scene.ToLifajie();
        // Control is withdrawn for the whole switch.
        Assert.False(GameEntry.Player.controller.IsController);
        // By 1.25 s the area has been swapped behind the fade. lifadian is off and caihuadi is on,
        // the confiner is bound to caihuadi's collider, and the player is at the expected height.
        Host.Run(0.75f);
        Assert.False(lifadian.activeSelf);
        Assert.True(caihuadi.activeSelf);
        Assert.Same(caihuadi.GetComponent<PolygonCollider2D>(), confiner.m_BoundingShape2D);
        Assert.Equal(-0.8146274f, scene.player.position.y, 4);
        // Frames are stepped, at most 120, until isOn clears. Afterwards control is back, lifajie
        // was never activated and the shadow is transparent again.
        for (int i = 0; i < 120 && scene.isOn; i++)
        {
            Host.Frame();
        }
        Assert.False(scene.isOn);
        Assert.True(GameEntry.Player.controller.IsController);
        Assert.False(lifajie.activeSelf);
        Assert.Equal(0f, scene.shadow.color.a, 3);
        // A switch to the area already shown does not start.
        scene.ToCaihuadi();
        Assert.False(scene.isOn);
    }

    [Fact]
    public void FpsAsksForSixtyFramesASecond()
    {
        // Resetting first means the 60 can only come from FPS.
        Application.targetFrameRate = -1;
        Node("FPS", null, typeof(FPS));
        Host.Frame();
        Assert.Equal(60, Application.targetFrameRate);
    }

    [Fact]
    public void PostEffectMaterialNeedsASupportedShaderAndIsKept()
    {
        var effect = Node("Camera", null, typeof(Camera), typeof(PostEffectBase)).GetComponent<PostEffectBase>();
        // With no shader, or an unsupported one, there is no material.
        Assert.Null(effect._Material);
        effect.shader = new Shader { isSupported = false };
        Assert.Null(effect._Material);
        effect.shader = new Shader();
        var material = effect._Material;
        Assert.Same(effect.shader, material.shader);
        // The material uses the shader, is marked DontSave, and is cached so later reads return
        // the same instance.
        Assert.Equal(HideFlags.DontSave, material.hideFlags);
        Assert.Same(material, effect._Material);
    }

    [Fact]
    public void Light2DComponentFindsTheGlobalLightAfterSceneLoad()
    {
        var lights = Node("Light2D", null, typeof(Light2DComponent)).GetComponent<Light2DComponent>();
        var global = Node("GlobalLight2D", null, typeof(Light2D)).GetComponent<Light2D>();
        // The global light is looked up in AfterSceneLoad, so a light created after the component
        // is still found.
        lights.AfterSceneLoad();
        Assert.Same(global, lights.globalLight);
    }
}
