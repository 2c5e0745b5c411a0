/******************
此脚本为运行特效shader的基本框。
当继承此脚本进行shader运行。
***************/
using UnityEngine;


/// <summary>
/// 运行特效shader的基本框
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class PostEffectBase : MonoBehaviour
{
    #region 参数
    /// <summary>
    /// The lazy getter reads this only while no material exists, so changing it after the first
    /// successful read has no effect.
    /// </summary>
    public Shader shader;//特效shader
    Material _material;  //运用shader的材质
    public Material _Material//取出使用shader的材质
    {
        get
        {
            //当特效shader的材质为空，将参数shader赋值给特效材质，后返回
            if (_material == null)
            {
                // A null or unsupported shader makes GenerateMaterial return null, so _material
                // stays null and every later read tries again.
                _material = GenerateMaterial(shader);
            }          
            return _material;
        }
    }
    #endregion

    #region 生成特效材质
    /// <summary>
    /// 初始化运用特效shader材质
    /// </summary>
    /// <param name="shader"></param>
    /// <returns></returns>
    protected Material GenerateMaterial(Shader shader)
    {
        //如果shader为空，则直接返回null
        if (shader == null)
        {
            return null;
        }
        //如果shader无法运行支持，也返回
        if (shader.isSupported == false)
        {
            return null;
        }
        //如果都可以运行，那么创建材质，这个材质使用此shader，并且材质的隐藏设置为“HideFlags.DontSave”
        Material material = new Material(shader);
        // DontSave keeps the material out of the saved scene and stops it being unloaded when a
        // new scene loads.
        material.hideFlags = HideFlags.DontSave;
        //返回设置好的新建的材质
        if (material)
        { 
            return material;        
        }
        return null;
    }
    #endregion
}
