/*
 * Provides fixed opaque font colors built from byte RGBA values, and a helper that sets a button
 * label's effect color to the blue one.
 */
using UnityEngine;

public class UIHelper  {

    public static readonly Color FontColor_blue = new Color32(0x5, 0x2a, 0x3e, 0xff);

    public static readonly Color FontColor_green = new Color32(0x10, 0x39, 0x3d, 0xff);

    public static readonly Color FontColor_orange = new Color32(0x87, 0x36, 0x03,0xff);

    public static readonly Color FontColor_red = new Color32(0x53, 0x08, 0x12, 0xff);

    public static readonly Color FontColor_white = new Color32(0x32, 0x32, 0x32, 0xff);
    
    public static void SetBtnColor(UILabel btntxt,  UISprite sp, int c)
    {
        btntxt.effectColor = FontColor_blue;
    }

}
