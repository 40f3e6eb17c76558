// Part of the game server stand-in: the head images. Each account keeps an album of up to eight pictures
// (the bytes uploaded), one of which may be its head: upload (URL_UplpadHead from the camera, as the head;
// URL_reUserHeadImg to the album, or in place of pic_id), choose (URL_setHeadImgsMo), delete
// (URl_getHeadImgDir), list (URL_getHeadImgs_new) and the picture itself (URL_Imgdel). A picture in the
// album earns the account charm (coin3), returned as jfen.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;

class HeadRoutes
{
    const int AlbumSize = 8, PictureCharm = 10;

    class Picture
    {
        public int Id;
        public byte[] Bytes;
    }

    class Album
    {
        public readonly List<Picture> Pictures = new List<Picture>();
        public int Head;                // id of the picture that is the head, 0 none
    }

    readonly Hall hall;
    readonly Dictionary<int, Album> albums = new Dictionary<int, Album>();     // uid -> album
    int nextId = 1;

    public HeadRoutes(Hall hall, WebServer web)
    {
        this.hall = hall;
        web.Routes["/URL_UplpadHead"] = Upload;
        web.Routes["/URL_reUserHeadImg"] = UploadToAlbum;
        web.Routes["/URL_setHeadImgsMo"] = Choose;
        web.Routes["/URl_getHeadImgDir"] = Delete;
        web.Routes["/URL_getHeadImgs_new"] = List;
        web.FileRoutes["/URL_Imgdel"] = f =>
        {
            Album album = AlbumOf(f["uid"]);
            return album?.Pictures.FirstOrDefault(p => p.Id.ToString() == f["pic_id"])?.Bytes;
        };
    }

    Account Find(NameValueCollection f)
    {
        return hall.Accounts.Values.FirstOrDefault(a => a.Uid.ToString() == f["uid"] && a.PwdMd5 == (f["pwdmd5"] ?? "").ToLower());
    }

    Album AlbumOf(string uid)
    {
        Account account = hall.Accounts.Values.FirstOrDefault(a => a.Uid.ToString() == uid);
        if (account == null)
            return null;
        if (!albums.ContainsKey(account.Uid))
            albums[account.Uid] = new Album();
        return albums[account.Uid];
    }

    // How many pictures the account's album holds.
    public int PictureCount(Account account)
    {
        return AlbumOf(account.Uid.ToString()).Pictures.Count;
    }

    // A new picture of the bytes in pic, or null (with why) when none can be added.
    Picture Add(Account account, NameValueCollection f, out string why)
    {
        Album album = AlbumOf(account.Uid.ToString());
        why = string.IsNullOrEmpty(f["pic"]) ? "没有图片" : album.Pictures.Count >= AlbumSize ? "相册已满" : null;
        if (why != null)
            return null;
        Picture picture = new Picture { Id = nextId++, Bytes = Encoding.Latin1.GetBytes(f["pic"]) };
        album.Pictures.Add(picture);
        account.Coins[3] += PictureCharm;
        return picture;
    }

    // uid, pwdmd5, pic -> {reg ("0" stored as the head), msg, picName (its id)}
    string Upload(NameValueCollection f)
    {
        Account account = Find(f);
        string why = "用户不存在";
        Picture picture = account == null ? null : Add(account, f, out why);
        if (picture == null)
            return JsonText.Object("reg", "1", "msg", why, "picName", "");
        albums[account.Uid].Head = picture.Id;
        return JsonText.Object("reg", "0", "msg", "上传成功", "picName", picture.Id.ToString());
    }

    // uid, pwdmd5, pic[, pic_id: the picture it replaces] -> {status ("0" stored), info, data {id, jfen}}
    string UploadToAlbum(NameValueCollection f)
    {
        Account account = Find(f);
        string why = "用户不存在";
        Picture picture = null;
        if (account != null && f["pic_id"] != null && f["pic_id"] != "0")
        {
            picture = albums.GetValueOrDefault(account.Uid)?.Pictures.FirstOrDefault(p => p.Id.ToString() == f["pic_id"]);
            why = picture == null ? "图片不存在" : null;
            if (picture != null)
                picture.Bytes = Encoding.Latin1.GetBytes(f["pic"] ?? "");
        }
        else if (account != null)
            picture = Add(account, f, out why);
        if (picture == null)
            return JsonText.Raw("status", "\"1\"", "info", JsonText.Text(why), "data", JsonText.Object("id", "", "jfen", ""));
        return JsonText.Raw("status", "\"0\"", "info", JsonText.Text("上传成功"),
            "data", JsonText.Object("id", picture.Id.ToString(), "jfen", account.Coins[3].ToString()));
    }

    // uid, pwdmd5, pic_id -> {status ("0" it is the head now), info}
    string Choose(NameValueCollection f)
    {
        Account account = Find(f);
        Album album = account == null ? null : AlbumOf(account.Uid.ToString());
        if (album == null || !album.Pictures.Any(p => p.Id.ToString() == f["pic_id"]))
            return JsonText.Object("status", "1", "info", "图片不存在");
        album.Head = int.Parse(f["pic_id"]);
        return JsonText.Object("status", "0", "info", "头像设置成功");
    }

    // uid, pwdmd5, pic_id -> {status ("0" deleted), info, data {jfen}}; the head is not deleted
    string Delete(NameValueCollection f)
    {
        Account account = Find(f);
        Album album = account == null ? null : AlbumOf(account.Uid.ToString());
        Picture picture = album?.Pictures.FirstOrDefault(p => p.Id.ToString() == f["pic_id"]);
        string why = picture == null ? "图片不存在" : picture.Id == album.Head ? "不能删除当前头像" : null;
        if (why != null)
            return JsonText.Raw("status", "\"1\"", "info", JsonText.Text(why), "data", JsonText.Object("jfen", ""));
        album.Pictures.Remove(picture);
        account.Coins[3] -= PictureCharm;
        return JsonText.Raw("status", "\"0\"", "info", JsonText.Text("删除成功"), "data", JsonText.Object("jfen", account.Coins[3].ToString()));
    }

    // uid[, pwdmd5], type 1 -> {status, info, data [{id, type ("1" the head), picName}]};
    // type 0 -> {status, info, data {id (the head, "0" none), picName}}
    string List(NameValueCollection f)
    {
        Album album = AlbumOf(f["uid"]);
        if (album == null)
            return JsonText.Object("status", "1", "info", "用户不存在");
        if (f["type"] == "0")
            return JsonText.Raw("status", "\"0\"", "info", "\"\"", "data", JsonText.Object("id", album.Head.ToString(), "picName", album.Head.ToString()));
        return JsonText.Raw("status", "\"0\"", "info", "\"\"", "data", JsonText.Array(album.Pictures.Select(p =>
            JsonText.Object("id", p.Id.ToString(), "type", p.Id == album.Head ? "1" : "0", "picName", p.Id.ToString()))));
    }
}
