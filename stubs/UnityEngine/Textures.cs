// Stand-in for the Unity engine: Texture, Texture2D and Sprite. The art is missing: a texture is a blank
// (transparent) pixel buffer of its size, a sprite a rectangle of one.
namespace UnityEngine
{
    public class Texture : Object
    {
        protected int mWidth;
        protected int mHeight;

        public int width { get { return mWidth; } }
        public int height { get { return mHeight; } }
    }

    public class Texture2D : Texture
    {
        Color[] mPixels;

        public Texture2D(int width, int height)
        {
            mWidth = width;
            mHeight = height;
            mPixels = new Color[width * height];
        }

        public Color[] GetPixels() { return (Color[])mPixels.Clone(); }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            SetPixels(x, y, blockWidth, blockHeight, colors, 0);
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel)
        {
            for (int row = 0; row < blockHeight; row++)
            {
                for (int col = 0; col < blockWidth; col++)
                {
                    int from = row * blockWidth + col;
                    int tx = x + col;
                    int ty = y + row;
                    if (from < colors.Length && tx < mWidth && ty < mHeight)
                        mPixels[ty * mWidth + tx] = colors[from];
                }
            }
        }

        /// <summary>Nothing to upload: there is no graphics card.</summary>
        public void Apply() { }

        /// <summary>No image decoder here: the data is not taken and the answer is false.</summary>
        public bool LoadImage(byte[] data) { return false; }

        internal override Object CloneAsset()
        {
            Texture2D copy = (Texture2D)base.CloneAsset();
            copy.mPixels = (Color[])mPixels.Clone();
            return copy;
        }
    }

    public class Sprite : Object
    {
        Texture2D mTexture;
        Rect mRect;
        Vector2 mPivot;

        public Texture2D texture { get { return mTexture; } }
        public Rect rect { get { return mRect; } }
        public Vector2 pivot { get { return mPivot; } }

        internal Sprite()
        {
            mTexture = new Texture2D(2, 2);
            mRect = new Rect(0f, 0f, 2f, 2f);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.mTexture = texture;
            s.mRect = rect;
            s.mPivot = pivot;
            return s;
        }
    }
}
