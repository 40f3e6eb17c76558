using System;
		

/// <summary>
/// Id and picture name of one login image.
/// </summary>
[System.Serializable]
public class Loginjson
{
		
		public string id;
		
		public string picName;
}
