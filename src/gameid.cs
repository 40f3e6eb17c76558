/*
 * Describes one game and loads its icon lazily. GetGameIco asks GameWWW.GetTexture for the image
 * at the GameConfig path and URL joined with ico, and caches any texture that comes back at once.
 * A later callback stores the texture and raises GameIcoDown.
 */
using System.Xml.Serialization;
using UnityEngine;

public class gameid
{
	public string id;

	public string name;

	public string ico;

	public int num;

	public string state;

	/// <summary>
	/// XmlIgnore tells XmlSerializer to skip the cached texture.
	/// </summary>
	[XmlIgnore]
	private Texture2D Texture;

	public static event DownGameIcoCallBack GameIcoDown;

	/// <summary>
	/// Returns null until a texture is available, so callers can listen to GameIcoDown to learn
	/// when it arrives.
	/// </summary>
	public Texture2D GetGameIco()
	{
		if (Texture == null)
		{
			string url = GameConfig.URL_GameIco + ico;
			string path = GameConfig.ImgDataPath + ico;
			Texture2D texture2D = GameWWW.GetTexture(path, "0", url, null, GetimgCallback);
			if (texture2D != null)
			{
				Texture = texture2D;
			}
		}
		return Texture;
	}

	public void SetGameIco(Texture2D Tex)
	{
		Texture = Tex;
	}

	/// <summary>
	/// Only ret 0 stores Tex and notifies listeners; any other result leaves the cache empty, so
	/// the next GetGameIco call asks again.
	/// </summary>
	private void GetimgCallback(int ret, string num, Texture2D Tex, object arg)
	{
		if (ret == 0)
		{
			Texture = Tex;
			if (gameid.GameIcoDown != null)
			{
				gameid.GameIcoDown(this);
			}
		}
	}
}
