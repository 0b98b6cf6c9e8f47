// Stand-in for the Unity engine: Material and Shader. Nothing is drawn; a material keeps the values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Always returns a new shader carrying the asked name, even a name no shader has, unlike
        /// Unity, which returns null when it finds no such shader.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s = new Shader();
            s.name = name;
            return s;
        }
    }

    public class Material : Object
    {
        Dictionary<string, Color> mColors = new Dictionary<string, Color>();
        Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();

        public Shader shader;
        public Vector2 mainTextureScale = Vector2.one;

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            mainTextureScale = source.mainTextureScale;
            mColors = new Dictionary<string, Color>(source.mColors);
            mTextures = new Dictionary<string, Texture>(source.mTextures);
            name = source.name;
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetColor(string propertyName, Color value) { mColors[propertyName] = value; }

        public Color GetColor(string propertyName)
        {
            Color c;
            return mColors.TryGetValue(propertyName, out c) ? c : Color.white;
        }

        public void SetTexture(string propertyName, Texture value) { mTextures[propertyName] = value; }

        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return mTextures.TryGetValue(propertyName, out t) ? t : null;
        }

        internal override Object CloneAsset() { return new Material(this); }
    }
}
