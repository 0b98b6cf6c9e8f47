/*
 * A UI Image that shows a sprite looked up by name in an Atlas, or a color sprite paired with a
 * separate alpha texture loaded from resources. Setting the name updates overrideSprite, and
 * OnEnable sets the serialized name again so the lookup reruns when the component becomes active.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Common.Tools
{
	public class AtlasImage : Image
	{
	    public Atlas atlas;

        [SerializeField]
        private string mSpriteName;

        public string spriteName
        {
            get { return mSpriteName; }
            set
            {
                mSpriteName = value;
                // An empty or null name clears the override so the base sprite shows. With no
                // atlas, the name is stored but the old override stays.
                if (string.IsNullOrEmpty(mSpriteName))
                {
                    overrideSprite = null;
                }
                else if (atlas != null)
                {
                    overrideSprite = atlas.GetSprite(mSpriteName, false);
                }
            }
        }

	    protected override void OnEnable()
	    {
	        base.OnEnable();
            spriteName = mSpriteName;
	    }

	    public string SpriteBlendName
	    {
	        get { return sprite.name; }
	        set
	        {
	            // Clearing the name drops any atlas override, which would otherwise hide the
	            // sprite assigned below.
	            spriteName = null;
                // The name check lets repeated assignments reuse one material copy.
                if (!material.name.Equals("UIAlphaBlend"))
                {
                    material = new Material(Util.LoadResource<Material>("Materials/UIAlphaBlend")) { name = "UIAlphaBlend" };
                }
                // The alpha texture and color sprite paths are both built from value, with the _a
                // and _rgb patterns.
                material.SetTexture("_AlphaTex", Util.LoadResource<Texture>("Textures/{0}_a", value));
                sprite = Util.LoadResource<Sprite>("Textures/{0}_rgb", value);
	        }
	    }
	}
}
