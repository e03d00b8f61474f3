// Stand-in for Unity's imported assets: blank named sprites, clips, materials and textures that scenes create.
namespace UnityEngine.StandIn
{
    public static class Placeholder
    {
        /// <summary>A blank sprite of the given world size (default 1x1), centred on its pivot.</summary>
        public static Sprite Sprite(string name, float width = 1f, float height = 1f)
        {
            return new Sprite { m_Name = name, m_Bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0f)) };
        }
        /// <summary>A silent clip of the given length in seconds (default 1).</summary>
        public static AudioClip Clip(string name, float length = 1f) { return new AudioClip { m_Name = name, m_Length = length }; }
        public static Material Material(string name) { return new Material { m_Name = name }; }
    }
}
