public delegate void UIFrmDone(); //界面显示/隐藏完成回调
