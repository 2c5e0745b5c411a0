/*
 * Tests of the ambient behaviours: random and wind-driven animations, a role's idle animations and
 * walking, endless drifting, shadow scaling, sorting set by animation events, and animation
 * pauses. Each test builds its objects, usually inside Host.Build, then advances the frame loop
 * with Host.Run or Host.Frame and checks animator state, bools, transforms or callbacks. Timings
 * are read against the frame loop's fixed steps, so each check sits a little before or after a
 * boundary rather than on it.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AmbientTests : Engine
{
    /// <summary>
    /// Looks only at layer 0 and compares its current state's name with the clip's name.
    /// </summary>
    static bool Playing(Animator animator, string clip)
    {
        return animator.GetCurrentAnimatorStateInfo(0).IsName(clip);
    }

    [Fact]
    public void ItemAnimRandomPicksItsNextAnimationOneIntervalAfterTheLastEnds()
    {
        Animator animator = null;
        Host.Build(() =>
        {
            var bird = Node("bird", null, typeof(Animator), typeof(ItemAnimRandom));
            animator = bird.GetComponent<Animator>();
            animator.AddClip("idle", 1f);
            // The AnimComplete event at 0.45 s of the 0.5 s clip marks the peck's end, so the next
            // wait is counted from about 1.5 s.
            animator.AddClip("peck", 0.5f, "peck", Animator.At(0.45f, "AnimComplete"));
            var anim = bird.GetComponent<ItemAnimRandom>();
            anim.intervalArea = new NumArea { min = 1, max = 2 };
            anim.animTriggers = new List<AnimTrigger> { new AnimTrigger { trigger = "peck", blend = 100 } };
        });
        // The checks fall on each side of 1 s, the interval's minimum: still idle at 0.9 s and
        // pecking at 1.1 s.
        Host.Run(0.9f);
        Assert.True(Playing(animator, "idle"));
        Host.Run(0.2f);
        Assert.True(Playing(animator, "peck"));
        // The peck ends at about 1.5 s; the timer stood still while it played.
        Host.Run(1.2f);
        Assert.False(Playing(animator, "peck"));
        // 2.3 s plus 0.3 s is 2.6 s, about 1.1 s after the peck ended, so a new peck has begun.
        Host.Run(0.3f);
        Assert.True(Playing(animator, "peck"));
    }

    [Fact]
    public void ItemAnimWindAlternatesIdleAndWindOnEveryAnimator()
    {
        Animator first = null;
        Animator second = null;
        Host.Build(() =>
        {
            var tree = Node("tree", null, typeof(ItemAnimWind));
            first = Node("leaf1", tree.transform, typeof(Animator)).GetComponent<Animator>();
            second = Node("leaf2", tree.transform, typeof(Animator)).GetComponent<Animator>();
            var wind = tree.GetComponent<ItemAnimWind>();
            wind.animator = new List<Animator> { first, second };
            wind.idle = new NumArea { min = 1, max = 2 };
            wind.wind = new NumArea { min = 2, max = 3 };
        });
        // Both leaves switch together: fast turns on a little after 1 s of idle and off a little
        // after 2 s of wind (2.9 s still fast, 3.1 s not), each at the low end of its range.
        Host.Run(0.9f);
        Assert.False(first.GetBool("fast"));
        Host.Run(0.2f);
        Assert.True(first.GetBool("fast") && second.GetBool("fast"));
        Host.Run(1.8f);
        Assert.True(first.GetBool("fast"));
        Host.Run(0.2f);
        Assert.False(first.GetBool("fast") || second.GetBool("fast"));
    }

    [Fact]
    public void RoleAnimRandomWaitsWhileTheRoleTalksThenPlaysAndHoldsInteraction()
    {
        RoleController role = null;
        Animator animator = null;
        Host.Build(() =>
        {
            var dog = Node("dog", null, typeof(RoleController));
            var body = Node("role", dog.transform, typeof(Animator), typeof(RoleAnimRandom));
            role = dog.GetComponent<RoleController>();
            role.keyInteract = "";
            role.sayDialog = World.SayDialog(dog.transform);
            animator = body.GetComponent<Animator>();
            animator.AddClip("sniff", 1f, "sniff");
            var anim = body.GetComponent<RoleAnimRandom>();
            anim.controller = role;
            anim.animator = animator;
            anim.intervalArea = new NumArea { min = 1, max = 2 };
            anim.animTriggers = new List<AnimTrigger> { new AnimTrigger { trigger = "sniff", blend = 100 } };
        });
        // While istalk is set, the interval never runs out, even 0.5 s past its 1 s minimum.
        role.istalk = true;
        Host.Run(1.5f);
        Assert.False(Playing(animator, "sniff"));
        // InteractComplete makes the role ready at once; the next random sniff clears isready
        // again while it plays.
        role.InteractComplete();
        Assert.True(role.isready);
        Host.Run(1.1f);
        Assert.True(Playing(animator, "sniff"));
        Assert.False(role.isready);
    }

    [Fact]
    public void RoleWalksToItsTargetAndStaysThereUnderAMovedParent()
    {
        RoleController role = null;
        Host.Build(() =>
        {
            var roles = Node("Roles");
            // The parent is moved to x 2 before the role is placed, so the check below shows that
            // the target x 4 is a world position and not a local one.
            roles.transform.position = new Vector3(2, 0, 0);
            var go = Node("lili", roles.transform, typeof(RoleController));
            Node("role", go.transform, typeof(Animator), typeof(Rigidbody2D));
            role = go.GetComponent<RoleController>();
            role.sayDialog = World.SayDialog(go.transform);
        });
        int done = 0;
        role.StartCoroutine(role.MoveToPos(1, new Vector3(4, 0, 0), () => done++));
        // The callback must run exactly once, and the role's npc must end on the target to 4
        // decimals.
        Host.Run(3);
        Assert.Equal(1, done);
        Assert.Equal(4f, role.npc.position.x, 4);
    }

    [Fact]
    public void ItemInfiniteMovesAndWrapsToZeroPastItsLimit()
    {
        // Built without Host.Build; the first Host.Run still starts it.
        var cloud = Node("cloud", null, typeof(ItemInfinite));
        var move = cloud.GetComponent<ItemInfinite>();
        move._limit = 1f;
        move._moveDir = new Vector2(0.6f, 0f);
        cloud.transform.position = new Vector3(0.5f, 2f, 0f);
        Host.Run(0.5f);
        // 0.5 + 0.6 × 0.5 = 0.8. The next half second would reach 1.1, past the limit of 1, so x
        // wraps to near 0 while y stays 2.
        Assert.Equal(0.8f, cloud.transform.position.x, 2);
        Host.Run(0.5f);
        Assert.InRange(cloud.transform.position.x, 0f, 0.2f);
        Assert.Equal(2f, cloud.transform.position.y);
    }

    [Fact]
    public void BlackShadowFollowsItsScaleEachFrame()
    {
        var go = Node("man", null, typeof(BlackShadow));
        var black = go.GetComponent<BlackShadow>();
        black.shadow = Node("shadow", go.transform).transform;
        black.scale = 0.5f;
        Host.Frame();
        // Only x and y take the scale; z stays 1.
        Assert.Equal(new Vector3(0.5f, 0.5f, 1f), black.shadow.localScale);
    }

    [Fact]
    public void ItemOrderDepthTakesDepthAndLayerFromAnimationEvents()
    {
        SpriteRenderer sr = null;
        Host.Build(() =>
        {
            var lamp = Node("lamp", null, typeof(SpriteRenderer), typeof(Animator), typeof(ItemOrderDepth));
            sr = lamp.GetComponent<SpriteRenderer>();
            lamp.GetComponent<ItemOrderDepth>()._sr = sr;
            lamp.GetComponent<Animator>().AddClip("swing", 1f, null, Animator.At(0.2f, "ChangeDepth", 7), Animator.At(0.4f, "ChangeLayer", 3));
        });
        // By 0.5 s both events, at 0.2 s and 0.4 s, have fired with their int arguments.
        Host.Run(0.5f);
        Assert.Equal(7, sr.sortingOrder);
        Assert.Equal(3, sr.sortingLayerID);
    }

    [Fact]
    public void ItemEventFreezesTheAnimationThenReportsItsEnd()
    {
        Animator animator = null;
        ItemEvent item = null;
        Host.Build(() =>
        {
            var door = Node("door", null, typeof(Animator), typeof(ItemEvent));
            animator = door.GetComponent<Animator>();
            item = door.GetComponent<ItemEvent>();
            item.anim = animator;
            animator.AddClip("open", 1f, null, Animator.At(0.1f, "OnStop", 0.5f), Animator.At(0.5f, "OnCompleted"));
        });
        int completed = 0;
        item.completedAction = () => completed++;
        // OnStop at 0.1 s sets speed to 0 for its 0.5 s argument, so the clip is frozen at 0.3 s
        // and runs again at 0.8 s.
        Host.Run(0.3f);
        Assert.Equal(0f, animator.speed);
        Host.Run(0.5f);
        Assert.Equal(1f, animator.speed);
        // At 0.8 s the clip has played only 0.1 + 0.2 = 0.3 s of its time, short of OnCompleted at
        // 0.5 s; by 1.2 s it has played 0.7 s.
        Assert.Equal(0, completed);
        Host.Run(0.4f);
        Assert.Equal(1, completed);
    }
}
