/*
 * Serializable record of an id, a type and a picName string.
 */
using System;
	

	[System.Serializable]
	public class ImgItem
	{
		public string id;
		
		public string type;
		
		public string picName;
		
		
	}
