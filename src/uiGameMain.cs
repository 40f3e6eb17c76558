/*
 * Exposes the game main frame; Self looks it up through UIManage on each access.
 */
using UnityEngine;

public class uiGameMain : UIFrmBase {
    public static uiGameMain Self { get { return UIManage.Self.GetFrm<uiGameMain>(); } }

}
