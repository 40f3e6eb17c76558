/*
 * Agreement panel that, when shown with non-empty label text, downloads the agreement page behind
 * a wait tip and replaces the label with the trimmed response.
 */
using UnityEngine;
using System.Collections;

public class UIFrmAgreement : UIFrmBase {
	[SerializeField]
	private UILabel Showhelp;
	public void Show()
	{
		base.Show ();
		if (Showhelp.text.Length>0)
		{
			StartCoroutine(AgreementText());
		}
	}
	IEnumerator AgreementText()
	{
		UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strWait);
		WWW www = new WWW("http://testwww.gameportal.example/tools/index/getAgreePage");
		yield return www;
		UIManage.Self.GetFrm<UIFrmTips>().Hide();
		if (www.error == null)
		{
			if (!www.text.Equals(string.Empty))
			{
				Showhelp.text = www.text.Trim();
			}
		}
		else{
			
			// On error the label keeps its old text and the error is only logged.
			Debug.Log(www.error);
		}
	}
	
	public void Sm_clikeHide()
	{

		UIManage.Self.GetFrm<UIFrmPhoneBinding>().AgreementSHow();
		UIManage.Self.Sm_clicl_ShowAll();
		base.Hide();
	}
}
