// Stand-in for the Unity engine: TextAsset, a text or binary file read from Resources.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] mBytes;

        public TextAsset() : this(new byte[0]) { }

        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text)) { }

        internal TextAsset(byte[] bytes) { mBytes = bytes; }

        public byte[] bytes { get { return (byte[])mBytes.Clone(); } }

        /// <summary>The file as UTF-8 text (a byte order mark is dropped, as Unity does).</summary>
        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(mBytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        public override string ToString() { return text; }
    }
}
