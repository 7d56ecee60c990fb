using UnityEngine;

namespace Simple2DImages
{
    /// <summary>
    /// Gives the sprite manager that draws the sprites of each atlas. It sits on the object Main
    /// instantiates from SpritesPrefab, whose Managers list holds one SpriteManager per
    /// SpriteMaterials value, in the enum's order.
    /// </summary>
    public class Sprites : MonoBehaviour
    {
        private static Sprites _inst;

        public SpriteManager[] Managers;

        private void Awake()
        {
            _inst = this;
        }

        public static SpriteManager Get(SpriteMaterials material)
        {
            return _inst.Managers[(int)material];
        }
    }
}
