/*
 * Base class whose Awake registers each instance in GameBase under its concrete type, so a
 * subclass that overrides Awake must call the base version.
 */
using UnityEngine;

/// <summary>
/// 游戏框架组件基类
/// </summary>
public abstract class GameFrameworkComponent : MonoBehaviour
{
    protected virtual void Awake()
    {
        GameBase.Register(this);
    }
}
