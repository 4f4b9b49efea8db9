using UnityEngine;

namespace TELRELIN.ExtensionMethods
{
    /// <summary>
    /// Loads a picture into a sprite: the sprite takes the picture's name and the callback gets
    /// the caller's param once it is loaded. The art itself is a blank placeholder, so it is
    /// loaded at once, and the flags for how it is drawn change nothing. Also tints a sprite gray
    /// or back to its parent's colour.
    /// </summary>
    public static class UISpriteExtensions
    {
        public static void LoadAndSetIconExbyItemIcon(this UISprite sprite, string pIcon, string pPath,
                                                      WWWResLoader.LoadResBack callBack = null, object param = null)
        {
            SetIcon(sprite, pIcon, callBack, param);
        }

        public static void LoadAndSetIconExbyAtlas(this UISprite sprite, string pSprite, string pAtlas, params bool[] aFlags)
        {
            SetIcon(sprite, pSprite, null, null);
        }

        public static void LoadAndSetIconExbyCharaPic(this UISprite sprite, string pPic, WWWResLoader.LoadResBack callBack = null,
                                                      object param = null, params bool[] aFlags)
        {
            SetIcon(sprite, pPic, callBack, param);
        }

        public static void LoadAndSetIconExbyCharaSDPic(this UISprite sprite, string pPicID, string pPath,
                                                        WWWResLoader.LoadResBack callBack = null, object param = null, params bool[] aFlags)
        {
            SetIcon(sprite, pPicID, callBack, param);
        }

        public static void SetIconEx(this UISprite sprite, string pSprite, string pAtlas, string pPath, params bool[] aFlags)
        {
            SetIcon(sprite, pSprite, null, null);
        }

        /// <summary>Shows the sprite grayed out.</summary>
        public static void ChangeGray(this UISprite sprite)
        {
            sprite.color = Color.gray;
        }

        /// <summary>Shows the sprite in its parent widget's colour (white under a parent that is no widget).</summary>
        public static void ChangeParentColor(this UISprite sprite)
        {
            UIWidget parent = sprite.transform.parent.GetComponent<UIWidget>();
            sprite.color = parent != null ? parent.color : Color.white;
        }

        static void SetIcon(UISprite sprite, string pName, WWWResLoader.LoadResBack callBack, object param)
        {
            sprite.spriteName = pName;
            if (callBack != null)
                callBack(param);
        }
    }
}
