/*
 * Hands a note to MusicGame.PutPoint as soon as its collider enters this trigger.
 */
using UnityEngine;

public class MusicBottom : MonoBehaviour
{
	public MusicGame musicGame;

	private void OnTriggerEnter2D(Collider2D collision)
    {
		musicGame.PutPoint(collision.transform.parent.GetComponent<MusicPoint>());
	}
}
