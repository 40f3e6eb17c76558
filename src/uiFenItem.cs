/*
 * Shows a floating text that rises 100 units and fades out over 3 seconds, then hides itself. Each
 * Show first resets the label's position, scale and alpha.
 */
using UnityEngine;

public class uiFenItem : MonoBehaviour {

    [SerializeField]
    private UILabel lbTxt;

    private GameObject objlbtxt;
    private GameObject objSelf;

	void Awake () {
        objSelf = gameObject;
        objlbtxt = lbTxt.gameObject;
        Hide();
	}
    public void Show(string txt)
    {
        objSelf.SetActive(true);
        lbTxt.text = txt;
        Transform t = objlbtxt.transform;
        t.localPosition = Vector3.zero;
        t.localScale = new Vector3(1f,1f,1f);
        lbTxt.alpha = 1f;
        TweenPosition tposc = TweenPosition.Begin(objlbtxt, 3f, new Vector3(0, 100f, 0));
        tposc.method = UITweener.Method.EaseIn;
        TweenAlpha.Begin(objlbtxt, 3f, 0);

        // Clearing before adding keeps repeated Show calls from stacking Hide callbacks.
        tposc.onFinished.Clear();
        tposc.onFinished.Add(new EventDelegate(Hide));
    }
    public void Hide()
    {
        objSelf.SetActive(false);
    }

}
