/// <summary>
/// Handler type for an avatar upload's result code, description and file name.
/// </summary>
public delegate void UploadHeadCallback(int result, string resultdesc, string filename); //上传头像结果
