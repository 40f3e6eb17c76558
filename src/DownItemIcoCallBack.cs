/*
 * Handler signature carrying a result code, the shop item and a texture.
 */
using UnityEngine;

public delegate void DownItemIcoCallBack(int ret, ShopItem item, Texture2D Tex); //商品图标下载完成
