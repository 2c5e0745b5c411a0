/*
 * Covers the small helpers: hex colors, GameText's tag markup, TimeSpan formatting, lenient
 * parsing and dictionary lookup, scroll-view filling, GameObject parenting and paths, creating
 * objects by type name, and event calls. Each test asserts exact outputs for a few inputs,
 * including bad and missing ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UtilityTests : Engine
{
    [Fact]
    public void ColorIsReadFromHexWithAlphaAndEmptyGivesClear()
    {
        // Alpha is given on a 0–255 scale, so 51 gives 0.2, and the green pair 80 gives 128/255.
        var orange = UtilsColor.GetColor("FF8000", 51);
        Assert.Equal(1f, orange.r);
        Assert.Equal(128 / 255f, orange.g, 4);
        Assert.Equal(0f, orange.b);
        Assert.Equal(0.2f, orange.a, 4);
        var none = UtilsColor.GetColor("");
        Assert.Equal(0f, none.r + none.g + none.b + none.a);
    }

    [Fact]
    public void GameTextShowsItsTagsAsRichText()
    {
        var text = Node("label", null, typeof(GameText)).GetComponent<GameText>();
        // {c:hex} becomes a color tag and {si:n} a size tag. Text without tags passes through
        // unchanged.
        text.text = "{c:ff0000}Hi{/c} and {si:40}Big{/si}!";
        Assert.Equal("<color=#ff0000>Hi</color> and <size=40>Big</size>!", text.text);
        text.text = "a {c:00ff00}green{/c} word";
        Assert.Equal("a <color=#00ff00>green</color> word", text.text);
        text.text = "plain";
        Assert.Equal("plain", text.text);
    }

    [Fact]
    public void TimeSpansFormatWithAndWithoutUnits()
    {
        var span = new TimeSpan(1, 5, 9);
        Assert.Equal("01h:05m:09s", span.TimeFormat());
        Assert.Equal("01:05:09", span.TimeFormat(false));
        // TimeFormatGuaJi leaves out zero units and padding, so 1 h 0 m 5 s gives 1h5s.
        Assert.Equal("1h5s", new TimeSpan(1, 0, 5).TimeFormatGuaJi());
    }

    [Fact]
    public void StringsParseToZeroWhenBadAndMissingKeysGiveDefault()
    {
        Assert.Equal(42, "42".ParseInt());
        // A partial number such as 4x is rejected entirely and gives 0.
        Assert.Equal(0, "4x".ParseInt());
        Assert.Equal(0f, "x".ParseFloat());
        var ages = new Dictionary<string, int> { { "lili", 7 } };
        // This TryGetValue extension returns the value directly, or 0 when the key is missing.
        Assert.Equal(7, ages.TryGetValue("lili"));
        Assert.Equal(0, ages.TryGetValue("muxi"));
    }

    [Fact]
    public void ScrollViewDataReusesChildrenClonesTheRestAndHidesLeftovers()
    {
        var content = Node("Content").transform;
        var item = Node("item");
        Resources.Add("item", item);
        for (int i = 0; i < 3; i++)
        {
            Node("old" + i, content);
        }
        // Three existing children and two items: the first two children are reused and renamed
        // after the data, and the third is hidden. Then four items reuse all three, reactivating
        // the hidden one, and clone one more from item.
        var shown = new List<Transform>().SetScrollViewData(new List<int> { 7, 8 }, content, item);
        Assert.Equal(new[] { "7", "8" }, shown.ConvertAll(t => t.name));
        Assert.Same(content.GetChild(0), shown[0]);
        Assert.False(content.GetChild(2).gameObject.activeSelf);
        shown = shown.SetScrollViewData(new[] { 1, 2, 3, 4 }, content, item);
        Assert.Equal(4, content.childCount);
        Assert.Equal(new[] { "1", "2", "3", "4" }, shown.ConvertAll(t => t.name));
        Assert.True(content.GetChild(2).gameObject.activeSelf && shown[3].gameObject.activeSelf);
    }

    [Fact]
    public void GameObjectHelpersKeepLocalValuesAndTakeTheParentsLayer()
    {
        var canvas = Node("Canvas");
        var panel = Node("Panel", canvas.transform);
        panel.layer = 5;
        panel.transform.localPosition = new Vector3(10, 0, 0);
        panel.transform.localScale = new Vector3(2, 2, 1);
        var button = Node("Button");
        button.transform.localPosition = new Vector3(1, 1, 0);
        // SetParent keeps the local position, resets the scale to one and takes the panel's layer
        // 5.
        UtilsGameObject.SetParent(button, panel);
        Assert.Equal(new Vector3(1, 1, 0), button.transform.localPosition);
        Assert.Equal(Vector3.one, button.transform.localScale);
        Assert.Equal(5, button.layer);
        Assert.Equal("Canvas/Panel/Button", UtilsGameObject.GetScenePath(button));
        var image = UtilsGameObject.GetOrAddComponent<Image>(button);
        // A second call returns the existing Image instead of adding another.
        Assert.Same(image, UtilsGameObject.GetOrAddComponent<Image>(button));
        Assert.Null(UtilsGameObject.Clone(null));
    }

    [Fact]
    public void ReflectionMakesAKnownTypeAndDefaultForAnUnknownOne()
    {
        Assert.IsType<TagMatchColor>(UtilsReflection.CreateInstance<TagMatch>("TagMatchColor"));
        // An unknown type name gives null.
        Assert.Null(UtilsReflection.CreateInstance<TagMatch>("NoSuchTag"));
    }

    [Fact]
    public void EventsPassTheirArguments()
    {
        string got = null;
        // The arguments reach the action in order, so "lili" and 7 join to "lili7".
        UtilsEvent.Execute((a, b) => got = a + b, "lili", 7);
        Assert.Equal("lili7", got);
    }
}
