/*
 * Serializable user record made of 25 string fields; jdUidinfor, jdUinfo and jdUserUnit carry it
 * singly or in arrays.
 */
using System;
/// <summary>
/// Every field is a string, so numeric values such as coin1 or viplv must be parsed by whoever
/// reads them.
/// </summary>
[System.Serializable]
public class Uinfo{
	//uid,uname,nick,sp,game,logind, sex,head,credit,coin1,coin2,money,dsk,jfen,dhk,telphone,referrer, impstate,caoshen,gm,fhao,headindx,uinfo,utiger,viplv

	public string uid;
	public string uname;
	public string nick;
	public string sp;
	public string game;
	public string logind;
	public string sex;
	public string head;
	public string credit;
	public string coin1;
	public string coin2;
	public string money;
	public string dsk;
	public string jfen;
	public string dhk;

	public string telphone;
	public string referrer;
	public string impstate;

	public string caoshen;
	public string gm;
	public string fhao;
	public string headindx;
	public string uinfo;
	public string utiger;
	public string viplv;
	
}
