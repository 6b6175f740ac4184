/*
 * Font creation settings and text styling enums. FontCreationSetting keeps a source path, sizes,
 * atlas dimensions and modes as plain ints, a float and a bool.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;


namespace TMPro
{
    [Serializable]
    public struct FontCreationSetting
    {
        public string fontSourcePath;
        public int fontSizingMode;
        public int fontSize;
        public int fontPadding;
        public int fontPackingMode;
        public int fontAtlasWidth;
        public int fontAtlasHeight;
        public int fontCharacterSet;
        public int fontStyle;
        public float fontStlyeModifier;
        public int fontRenderMode;
        public bool fontKerning;
    }

    /// <summary>
    /// Each value other than Normal is a distinct bit, so Bold | Italic gives 3, and (style &amp;
    /// FontStyles.Italic) != 0 tests one style. The enum has no Flags attribute, so ToString on a
    /// combination such as 3 prints the number.
    /// </summary>
    public enum FontStyles
    {
        Normal          = 0,
        Bold            = 1,
        Italic          = 2,
        Underline       = 4,
        LowerCase       = 8,
        UpperCase       = 16,
        SmallCaps       = 32,
        Strikethrough   = 64,
        Superscript     = 128,
        Subscript       = 256
    }


    public enum MaskingTypes
    {
        MaskOff = 0,                    // Disable Masking
        MaskHard = 1,
        MaskSoft = 2
    };


    public enum MaskingOffsetMode
    {
        Percentage = 0,                 // Masking offset is based on a percentage of the size.
        Pixel = 1                       // Masking offset is in Pixels
    };

}
