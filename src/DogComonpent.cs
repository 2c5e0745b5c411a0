/*
 * Controls a dog object found in the loaded scene. AfterSceneLoad must run first: it caches the
 * dog's transform, shadow, renderer, animator, rigidbody, event and audio components, and points
 * the event's ChangeRun and Bark hooks back at this component. MoveToPos arms a horizontal move
 * toward a target. FixedUpdate then calls AutoMove each physics step, which sets velocity until
 * the dog is within 0.05 units, then snaps it into place, stops it and invokes the stored
 * callback. The remaining methods set pose, animation and physics directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Fungus;
using UnityEngine;

public class DogComonpent : GameFrameworkComponent
{
    public Transform dog;
    public Transform dogShadow;
    public SpriteRenderer sr;
    public Animator animator;
    public Rigidbody2D rb2d;
    public DogEvent dogEvent;
    public AudioSource audioSource;
    bool canMove;
    /// <summary>
    /// Shadow scale captured at scene load; ChangeShadow restores it when called without a scale.
    /// </summary>
    Vector3 baseShadow;
    public void AfterSceneLoad()
    {
        dog = GameObject.Find("Dog").transform;
        dogShadow = dog.Find("shadow");
        baseShadow = dogShadow.localScale;
        sr = dog.GetComponent<SpriteRenderer>();
        animator = dog.GetComponent<Animator>();
        rb2d = dog.GetComponent<Rigidbody2D>();
        dogEvent = dog.GetComponent<DogEvent>();
        dogEvent.ChangeRun = ChangeRun;
        dogEvent.Bark = Bark;
        audioSource = dog.GetComponent<AudioSource>();
    }

    public void OnTurn()
    {
        // Mirrors the sprite by negating the x scale; y and z are forced to 1.
        dog.localScale = new Vector3(-dog.localScale.x, 1f, 1f);
        animator.SetTrigger("turn");
    }

    /// <summary>
    /// Yields each frame until the animator's base layer has played its current state through once
    /// (normalized time reaches 1). It does not start a turn itself.
    /// </summary>
    public IEnumerator TurnTo()
    {
        while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
        {
            yield return null;
        }
    }

    public void Bark()
    {
        audioSource.Play();
    }

    public void SetActive(bool flag)
    {
        UtilsGameObject.SetActive(dog, flag);
    }

    public void FreezeY(bool flag)
    {
        // Rotation stays frozen either way; the flag only adds or removes the Y position lock.
        rb2d.constraints = RigidbodyConstraints2D.FreezeRotation | (flag ? RigidbodyConstraints2D.FreezePositionY : RigidbodyConstraints2D.None);
    }

    public void SetPos(Vector3 vector3)
    {
        dog.position = vector3;
    }

    public void SetAnimTrigger(string s)
    {
        animator.SetTrigger(s);
    }

    public void SetAnimBool(string s, bool b)
    {
        animator.SetBool(s, b);
    }

    public void SetRunWalk(bool isRun)
    {
        // Run maps to 1 and walk to 0.1 on the animator's runWalk parameter.
        animator.SetFloat("runWalk", isRun ? 1f : 0.1f);
    }

    public void StopMove()
    {
        canMove = false;
    }

    public void ChangeRun()
    {
        // Reached through DogEvent. AutoMove reads speed every step, so this also speeds up a move
        // already in progress.
        ChangeSpeed(1.7f);
    }

    public void ChangeSpeed(float _speed)
    {
        speed = _speed;
    }

    float dir;
    float speed;
    Vector3 targ;
    Action callBack;
    public void MoveToPos(float _speed, Vector3 _targ, Action _callBack = null)
    {
        canMove = true;
        animator.SetFloat("runWalk", 0.1f);
        animator.SetBool("move", true);
        targ = _targ;
        speed = _speed;
        callBack = _callBack;
        // Direction is fixed once from the current x: a dog at x=3 with a target at x=1 gets dir
        // -1. A new call replaces any pending callback without invoking it.
        dir = dog.position.x > _targ.x ? -1 : 1;
    }

    public void ChangeShadow(Vector3 scale = default)
    {
        // A zero vector counts as no scale and restores baseShadow.
        dogShadow.localScale = scale == default ? baseShadow : scale;
    }

    void FixedUpdate()
    {
        AutoMove();
    }

    public void AutoMove()
    {
        // Until AfterSceneLoad has set dog, nothing happens here.
        if (!dog)
        {
            return;
        }
        if (canMove)
        {
            if (Mathf.Abs(dog.position.x - targ.x) > 0.05f)
            {
                rb2d.velocity = new Vector2(dir * speed, 0f);
            }
            else
            {
                // canMove is cleared before the callback runs, so the callback may start a new
                // move.
                canMove = false;
                // Snapping removes the remaining gap of up to 0.05 units.
                UnityExtension.SetLocalPositionX(dog, targ.x);
                rb2d.velocity = Vector2.zero;
                animator.SetBool("move", false);
                callBack?.Invoke();
            }
        }
        else
        {
            // While idle, velocity is zeroed every step, including any vertical motion.
            rb2d.velocity = Vector2.zero;
            animator.SetBool("move", false);
        }
    }

    public void SetRb2dType(RigidbodyType2D type)
    {
        rb2d.bodyType = type;
    }
}
