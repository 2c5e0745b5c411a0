/*
 * Moves plotPos along the points in paths for a cutscene, with a virtual camera following it, and
 * reports the last point through plotCompleteAction.
 */
using Cinemachine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemPlot : MonoBehaviour
{
    public Animator anim;
    public Transform plotPos;
    public List<Transform> paths;
    public Action plotCompleteAction;
    public float speed;
    public int index;

    private IEnumerator OnPloting(float _delay)
    {
        if (paths == null)
        {
            yield break;
        }
        // Each run covers one segment and returns at once when index already sits on the last
        // point.
        if (index >= paths.Count - 1)
        {
            yield break;
        }
        index++;
        // The field keeps its value, so a replay starts at full speed.
        float segmentSpeed = speed;
        //到终点时速度变慢
        if (index == paths.Count - 1)
        {
            // With three points, the first run moves from point 0 to 1 at speed, and the second
            // moves to 2 at half speed, then completes.
            segmentSpeed = speed / 2;
        }
        Vector3 dir = paths[index].localPosition - plotPos.localPosition;
        // A unit vector toward the point, so the move goes straight at speed in any direction.
        dir = dir.normalized;
        yield return new WaitForSeconds(_delay);
        anim.SetTrigger("on");
        // The squared-distance threshold of 0.005 stops within about 0.07 units, and the snap
        // below removes the remainder.
        while ((plotPos.localPosition - paths[index].localPosition).sqrMagnitude > 0.005)
        {
            plotPos.localPosition += dir * segmentSpeed * Time.deltaTime;
            yield return null;
        }
        plotPos.localPosition = paths[index].localPosition;
        //继续等待
        yield return new WaitForSeconds(1);
        if (index == paths.Count - 1)
        {
            OnPlotComplete();
        }
    }

    /// <summary>
    /// Must run before any segment: it resets index to 0, puts plotPos on the first point, and
    /// snaps the camera there before it starts following.
    /// </summary>
    public void OnPlotInit(CinemachineVirtualCamera cm)
    {
        index = 0;
        plotPos.localPosition = paths[index].localPosition;
        cm.transform.localPosition = plotPos.position;
        cm.Follow = plotPos;
    }

    public IEnumerator OnPlotStart()
    {
        yield return new WaitForSeconds(1);
        anim.SetTrigger("on");
    }

    public void OnPlotComplete()
    {
        plotCompleteAction?.Invoke();
    }
}
