using System;
	/// <summary>
	/// Login image reply; data starts non-null.
	/// </summary>
	[System.Serializable]
public class LoginImg{
		
	public string status;
		
	public string info;
		
	public Loginjson data=new Loginjson();	
		
}
