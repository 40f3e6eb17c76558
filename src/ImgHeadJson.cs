/*
 * Serializable status and info strings with a list of ImgItem entries; the list starts empty.
 */
using System;
using System.Collections.Generic;

	
	[System.Serializable]
	public class ImgHeadJson
	{
		public string status;
		
		public string info;
		
		
		public List<ImgItem> data=new List<ImgItem>();
	}
