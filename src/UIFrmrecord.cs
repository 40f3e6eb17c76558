/*
 * Shows a vertical list of records taken from Room.cardUersJson. It reuses recordItem instances
 * cloned from PrebItem and adds new clones only when the list grows past what earlier calls built.
 * hide blanks the pooled items before closing the form.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFrmrecord : UIFrmBase {
	
	[SerializeField]
	private recordItem PrebItem;
	[SerializeField]
	private Transform ItemRoot;
	[SerializeField]
	private UIPanel ItemRootPanel;
	[SerializeField]
	private UIScrollView itmeview;

	private int countnum=0;
	private List<recordItem> record=new List<recordItem>();

	void Start(){
		
	}

	public void SHow(){
		this.Show();
		itmeview.UpdatePosition();
		for (int i = 0; i < Room.cardUersJson.Count; i++) {
			recordItem wuling=null;
			// countnum counts the clones already made, so a later call with more entries creates
			// only the missing ones. Existing entries get their new data.
			if(i>=countnum)
			{
				wuling = Instantiate(PrebItem) as recordItem;
				countnum++;
				record.Add (wuling);
			}
			record[i].transform.parent = ItemRoot;
			// Rows step down 25 units from -50: i=0 is at y=-50, and i=2 is at y=-100.
			record[i].transform.localPosition = new Vector3 (0f,-50+i*(-25),0);
			record[i].transform.localScale = new Vector3 (1f, 1f, 1f);
			record[i].Show (Room.cardUersJson[i]);
			record[i].gameObject.SetActive (true);
		}
	}


	/// <summary> 关闭 </summary>
	public void hide()
	{
		// By default GetComponentsInChildren returns only active items. That count sets how many
		// pooled records get blanked with Show(null).
		recordItem[] items= GetComponentsInChildren<recordItem>();							//把记录清空
		for (int i = 0; i < items.Length; i++) {
			record[i].Show(null);
		}
		Hide();
	}
}
