/*
 * Reports a note as missed when its collider leaves this trigger area.
 */
using UnityEngine;

public class MusicArea : MonoBehaviour
{
	public MusicGame musicGame;

	private void OnTriggerExit2D(Collider2D collision)
	{
		musicGame.MissPoint(collision.transform.parent.GetComponent<MusicPoint>());
	}
}
