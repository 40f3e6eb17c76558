using UnityEngine;

/// <summary>
/// num and arg identify which request the image belongs to.
/// </summary>
public delegate void GetImgCallBack(int ret, string num, Texture2D Tex, object arg); //图片获取结果 ret 0成功
