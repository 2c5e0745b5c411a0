/*
 * Holds one pooled note's lane, prefab type, per-step speed and judge flags for MusicGame. Each
 * time the note is enabled it clears the flags, and CanClick makes it clickable 0.5 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicPoint : MonoBehaviour
{
	public RectTransform rt;

	[HideInInspector]
	public BoxCollider2D coll2D;

	public int runWay;
	public int type;
	public float speed;
	public bool canClick;
	public bool isMiss;

	[HideInInspector]
	public AnimEvent animEvent;
	[HideInInspector]
	public Animator animator;

	private void Awake()
	{
		// Expects a child named "collider" holding the BoxCollider2D whose extents OnClick
		// measures.
		coll2D = transform.Find("collider").GetComponent<BoxCollider2D>();
		animator = GetComponent<Animator>();
		animEvent = GetComponent<AnimEvent>();
	}

	public void OnEnable()
	{
		canClick = false;
		isMiss = false;
		StartCoroutine(CanClick());
	}

	private IEnumerator CanClick()
	{
		yield return new WaitForSeconds(0.5f);
		canClick = true;
	}
}
