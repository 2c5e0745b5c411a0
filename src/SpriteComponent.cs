/*
 * Loads on Awake one sprite atlas per AtlasType from Resources and serves sprites by atlas and
 * name.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

[DisallowMultipleComponent]
[AddComponentMenu("Game Framework/Sprite")]
public class SpriteComponent : GameFrameworkComponent
{
    private Dictionary<AtlasType, SpriteAtlas> m_spriteAtlas;

    public Sprite GetSprite(AtlasType atlas, string name)
    {
        if (m_spriteAtlas.ContainsKey(atlas))
        {
            return m_spriteAtlas[atlas].GetSprite(name);
        }
        return null;
    }
    protected override void Awake()
    {
        base.Awake();
        m_spriteAtlas = new Dictionary<AtlasType, SpriteAtlas>();
        foreach (var item in System.Enum.GetValues(typeof(AtlasType)))
        {
            // The name is the member name plus "Altas", e.g. AtlasType.Common loads "CommonAltas";
            // atlases that fail to load are skipped, so GetSprite returns null for that type.
            SpriteAtlas sprite = Resources.Load<SpriteAtlas>(string.Format("{0}Altas", System.Enum.GetName(typeof(AtlasType), item)));
            if (sprite != null)
            {
                m_spriteAtlas.Add((AtlasType)item, sprite);
            }
        }
    }

   
    
}

public enum AtlasType
{
    Common,
}
