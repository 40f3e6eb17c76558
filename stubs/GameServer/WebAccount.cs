// Part of the game server stand-in: the account that a web call names by its uid and password hash.
using System.Linq;

static class WebAccount
{
    public static Account Of(Hall hall, string uid, string pwdMd5)
    {
        return hall.Accounts.Values.FirstOrDefault(a => a.Uid.ToString() == uid && a.PwdMd5 == (pwdMd5 ?? string.Empty).ToLower());
    }
}
