// Stand-in for Unity's SpriteAtlas: a named set of placeholder sprites.
using System.Collections.Generic;

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        public List<Sprite> sprites = new List<Sprite>();

        public Sprite GetSprite(string name)
        {
            return sprites.Find(s => s.name == name);
        }
    }
}
