/*
 * Times the tweened effects: background-music fades in SoundComonpent, the boss hit-point bar in
 * MonstersHp, the CurveMove extension and the MonstersEff shadow loop. Sound and Hp build their
 * objects and set the component fields by hand. Each test then steps Host.Run and checks mid-tween
 * values loosely with ranges and end values exactly. It also counts how often the completion
 * callbacks fire.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TweenTests : Engine
{
    /// <summary>
    /// Registers one-minute clips a and b (44100 samples a second for 60 s) under AudioClip/, so
    /// PlayBGM can load them by name.
    /// </summary>
    SoundComonpent Sound()
    {
        foreach (var name in new[] { "a", "b" })
        {
            Resources.Add("AudioClip/" + name, AudioClip.Create(name, 44100 * 60, 1, 44100, false));
        }
        var go = Node("Sound", null, typeof(AudioSource), typeof(SoundComonpent));
        var sound = go.GetComponent<SoundComonpent>();
        sound.audioSource = go.GetComponent<AudioSource>();
        return sound;
    }

    [Fact]
    public void StopBgmFadesFromFullOverTwoSecondsThenStopsUntilPlayedAgain()
    {
        var sound = Sound();
        var source = sound.audioSource;
        sound.PlayBGM("a");
        // Lowering the volume by hand shows that StopBGM starts its fade from full volume, not
        // from the current one.
        source.volume = 0.3f;
        sound.StopBGM();
        Host.Frame();
        Assert.True(source.volume > 0.9f);
        Host.Run(1);
        Assert.InRange(source.volume, 0.01f, 0.99f);
        Assert.True(source.isPlaying);
        Host.Run(1.1f);
        Assert.Equal(0f, source.volume);
        Assert.False(source.isPlaying);
        // PlayBGM after a stop plays again at volume 1.
        sound.PlayBGM("a");
        Assert.True(source.isPlaying);
        Assert.Equal(1f, source.volume);
    }

    [Fact]
    public void ChangeBgmSwapsTheClipOnlyAfterTheFadeAndKeepsSilenceForAMissingClip()
    {
        var sound = Sound();
        var source = sound.audioSource;
        sound.PlayBGM("a");
        sound.ChangeBGM("b");
        // The clip stays a until the roughly 2 s fade-out ends. It then switches to b and fades
        // back to full over about another 2 s.
        Host.Run(1.9f);
        Assert.Equal("a", source.clip.name);
        Assert.True(source.volume < 0.1f);
        Host.Run(0.2f);
        Assert.Equal("b", source.clip.name);
        Assert.True(source.isPlaying);
        Host.Run(2.1f);
        Assert.Equal(1f, source.volume);
        // A missing clip still fades out, but b is kept and the volume is left at 0.
        sound.ChangeBGM("missing");
        Host.Run(2.1f);
        Assert.Equal("b", source.clip.name);
        Assert.Equal(0f, source.volume);
    }

    /// <summary>
    /// The bar and the label are made inside the Host.Build callback, so they are handed back
    /// through out parameters.
    /// </summary>
    MonstersHp Hp(out Image bar, out Text text)
    {
        MonstersHp hp = null;
        Image image = null;
        Text label = null;
        Host.Build(() =>
        {
            var go = Node("Hp");
            image = Node("bar", go.transform, typeof(Image)).GetComponent<Image>();
            label = Node("text", go.transform, typeof(Text)).GetComponent<Text>();
            hp = go.AddComponent<MonstersHp>();
            hp.hplabel = image;
            hp.hptext = label;
        });
        bar = image;
        text = label;
        return hp;
    }

    [Fact]
    public void HpBarDrainsToItsFillAndCallsBackOnce()
    {
        var hp = Hp(out Image bar, out Text text);
        int calls = 0;
        // A hit of 3 out of 10, shown as "7/ 10", drains the bar to 0.7 over about a second. At
        // 70% the color is 469F3C, and the callback fires once and not again.
        hp.Run(3, () => calls++);
        Host.Run(0.5f);
        Assert.InRange(bar.fillAmount, 0.71f, 0.99f);
        Assert.Equal(0, calls);
        Host.Run(0.6f);
        Assert.Equal(0.7f, bar.fillAmount, 4);
        Assert.Equal("7/ 10", text.text);
        Assert.Equal(UtilsColor.GetColor("469F3C"), bar.color);
        Host.Run(1);
        Assert.Equal(1, calls);

        // Without a text the hits still add up.
        hp.hptext = null;
        hp.Run(3, null);
        hp.Run(3, null);
        // Two more hits of 3, queued together, bring it to 0.1: 0.7 − 0.3 − 0.3.
        Host.Run(1.1f);
        Assert.Equal(0.1f, bar.fillAmount, 4);
    }

    [Fact]
    public void HpBarTurnsAmberBelowSixtyPercentAndClampsAtZero()
    {
        var hp = Hp(out Image bar, out Text text);
        // 5 of 10 leaves 0.5, below 60%, so the color becomes D19D05.
        hp.Run(5, null);
        Host.Run(1.1f);
        Assert.Equal(0.5f, bar.fillAmount, 4);
        Assert.Equal(UtilsColor.GetColor("D19D05"), bar.color);
        int calls = 0;
        // 20 more would go to −1.5. The fill and the text stop at 0, and the callback still fires
        // once.
        hp.Run(20, () => calls++);
        Host.Run(1.1f);
        Assert.Equal(0f, bar.fillAmount);
        Assert.Equal("0/ 10", text.text);
        Assert.Equal(UtilsColor.GetColor("D19D05"), bar.color);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void CurveMoveEndsOnItsEndPointThroughOneOrTwoControlPoints()
    {
        var end = new Vector3(4, 0, 0);
        var controls = new List<Vector3[]>
        {
            new[] { new Vector3(2, 4, 0) },
            new[] { new Vector3(1, 4, 0), new Vector3(3, 4, 0) },
        };
        foreach (var points in controls)
        {
            var dove = Node("Dove").transform;
            // Over 1 s, with the control points at y 4, the path rises above y 1 halfway and ends
            // exactly on the end point for both one and two control points.
            dove.CurveMove(Vector3.zero, end, points, 1);
            Host.Run(0.5f);
            Assert.True(dove.position.y > 1);
            Host.Run(0.6f);
            Assert.Equal(end, dove.position);
        }
    }

    [Fact]
    public void ShadowLoopStopsAfterTwoSecondsAndEndsTheEffect()
    {
        MonstersEff eff = null;
        GameObject child = null;
        Host.Build(() =>
        {
            var go = Node("Skill");
            child = Node("eff", go.transform, typeof(Animator), typeof(MonstersEffEvent));
            eff = go.AddComponent<MonstersEff>();
        });
        var shadow = Node("shadow", null, typeof(Image)).GetComponent<Image>();
        int done = 0;
        eff.onComplete = () => done++;
        // The shadow pulses at low alpha. After about 2 s the loop stops: alpha goes to 0,
        // onComplete fires once and the effect child is hidden. Further time changes nothing.
        eff.ShowShadow(shadow);
        Host.Run(0.9f);
        Assert.InRange(shadow.color.a, 0.01f, 0.2f);
        Assert.Equal(0, done);
        Host.Run(1.15f);
        Assert.Equal(0f, shadow.color.a);
        Assert.Equal(1, done);
        Assert.False(child.activeSelf);
        Host.Run(0.5f);
        Assert.Equal(0f, shadow.color.a);
        Assert.Equal(1, done);
    }
}
