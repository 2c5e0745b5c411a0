/*
 * Wraps the scene's Cinemachine virtual camera named "CM" so other code can move it, retarget it,
 * set its framing, dead zone, confining shape and distance, shake it, and ease its horizontal
 * tracked offset. AfterSceneLoad fills the cm, transposer, confiner and cmImpulse fields, and the
 * other methods read them, so it must run after a scene loads and before any of them.
 * baseDeadZoneX/Y hold the dead zone that ReSetDeadZone restores and SetBaseZone replaces.
 */
using Cinemachine;
using UnityEngine;


[DisallowMultipleComponent]
[AddComponentMenu("Game Framework/Camera")]
public class CameraComponent:GameFrameworkComponent
{
    public float baseDeadZoneX = 0.02f;
    public float baseDeadZoneY = 0.02f;
    public CinemachineVirtualCamera cm;
    public CinemachineFramingTransposer transposer;
    public CinemachineConfiner confiner;
    public CinemachineCollisionImpulseSource cmImpulse;

    public CinemachineVirtualCamera GetCamera()
    {
        return cm;
    }

    public void AfterSceneLoad()
    {
        cm = GameObject.Find("CM").GetComponent<CinemachineVirtualCamera>();
        transposer = cm.GetCinemachineComponent<CinemachineFramingTransposer>();
        confiner = cm.GetComponent<CinemachineConfiner>();
        cmImpulse = cm.GetComponent<CinemachineCollisionImpulseSource>();
    }
    /// <summary>
    /// 移动摄像机
    /// </summary>
    public void SetPos(Vector3 _pos)
    {
        cm.transform.position = _pos;
    }
    /// <summary>
    /// 重置死角
    /// </summary>
    public void ReSetDeadZone()
    {
        // baseDeadZoneX goes to the dead zone height and baseDeadZoneY to its width, the same
        // pairing SetBaseZone and SetDeadZone use.
        transposer.m_DeadZoneHeight = baseDeadZoneX;
        transposer.m_DeadZoneWidth = baseDeadZoneY;
    }

    //设置死区
    public void SetBaseZone(float _zoneX,float _zoneY)
    {

        baseDeadZoneX = _zoneX;
        baseDeadZoneY = _zoneY;
        transposer.m_DeadZoneHeight = _zoneX;
        transposer.m_DeadZoneWidth = _zoneY;
    }

    //设置屏幕
    public void SetScreen(float _screenX , float _screenY)
    {
        transposer.m_ScreenX = _screenX;
        transposer.m_ScreenY = _screenY;
    }

    /// <summary>
    /// 设置死区
    /// </summary>
    //设置死区
    public void SetDeadZone(float _zoneX, float _zoneY)
    {
        // Unlike SetBaseZone this leaves the base values alone, so a later ReSetDeadZone undoes
        // it.
        transposer.m_DeadZoneHeight = _zoneX;
        transposer.m_DeadZoneWidth = _zoneY;
    }

    public void SetDeadZoneX(float _zoneX)
    {
        transposer.m_DeadZoneHeight = _zoneX;
    }

    public void SetDeadZoneY(float _zoneY)
    {
        transposer.m_DeadZoneWidth = _zoneY;
    }

    /// <summary>
    /// 设置边界
    /// </summary>
    public void SetBorder(Collider2D _collider2D)
    {
        cm.GetComponent<CinemachineConfiner>().m_BoundingShape2D = _collider2D;
    }



    //设置Follow
    public void SetFollow(Transform tf)
    {
        cm.Follow = tf;
    }

    //震动
    public void Shake(float duration = 0.2f)
    {
        cmImpulse.m_ImpulseDefinition.m_TimeEnvelope.m_SustainTime = duration;
        cmImpulse.GenerateImpulse();
    }

    //停止震动
    public void StopShake()
    {
        // Only the sustain time is changed; it is the same field Shake sets before each impulse.
        cmImpulse.m_ImpulseDefinition.m_TimeEnvelope.m_SustainTime = 0;
    }

    public void SetDistance(int distance)
    {
        transposer.m_CameraDistance = distance;
    }

    public void SetTrackedOffset(float _x , float _time)
    {
        StartCoroutine(TrackedOffset(_x , _time));
    }
    System.Collections.IEnumerator TrackedOffset( float _x , float _time)
    {
        float timeline = 0;
        // Per-step increment is the remaining distance divided by the number of fixed steps in
        // _time, e.g. from 0 to 1 over 0.2 s with a 0.02 s step gives 10 steps of 0.1.
        float offset = (_x - transposer.m_TrackedObjectOffset.x) / (_time / Time.fixedDeltaTime);
        while(timeline< _time)
        {
            yield return new WaitForFixedUpdate();
            timeline += Time.fixedDeltaTime;
            transposer.m_TrackedObjectOffset = new Vector3(transposer.m_TrackedObjectOffset.x + offset, 0, 0);
        }
        // Snaps to exactly _x, covering any rounding in the step count; with _time of 0 the loop
        // never runs and the offset jumps straight here. Y and Z are always set to zero.
        transposer.m_TrackedObjectOffset = new Vector3(_x,0,0);
    }
}
