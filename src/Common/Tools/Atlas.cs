/*
 * Looks up sprites by name from a serialized list. On the first lookup it builds a name-keyed
 * dictionary from that list, dropping null entries from the list as it goes.
 */
using System.Collections.Generic;
using Common.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Common.Tools
{
    public class Atlas : MonoBehaviour
    {
        public List<Sprite> sprites = new List<Sprite>();
        Dictionary<string, Sprite> spriteDict;

        public Sprite GetSprite(string name, bool validate = false)
        {
            if(string.IsNullOrEmpty(name))
            {
                return null;
            }
            // The dictionary is built only once, so sprites added to the list after the first
            // lookup are not found.
            if(spriteDict == null)
            {
                BuildDict();
            }
            Sprite s = null;
            if(!validate && !spriteDict.TryGetValue(name, out s))
            {
                GLogger.LogErrInfo("Atlas", string.Format("img not found! name :{0}   Atlas:{1}", name, gameObject.name));
            }
            return s;
        }

        /// <summary>
        /// Use sprites to build a dictionary.
        /// </summary>
        void BuildDict()
        {
            spriteDict = new Dictionary<string, Sprite>();
            for(int i=0; i< sprites.Count; i++)
            {
                if(sprites[i]!=null)
                {
                    // When two sprites share a name, the later one in list order wins.
                    spriteDict[sprites[i].name] = sprites[i];
                }
                else
                {
                    // Removing an entry shifts the later items down by one, so i steps back to
                    // check the same index again.
                    sprites.RemoveAt(i);
                    i--;
                }
            }
        }
    }
}
