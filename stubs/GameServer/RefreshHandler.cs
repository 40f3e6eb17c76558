// Stand-in for the game's servers: 2_91, the refresh the client asks for after an exchange or a gift:
// the game server answers with the player's money (3_5) and bag (2_72) as those requests get them.
class RefreshHandler
{
    public RefreshHandler(MessageServer server)
    {
        server.Handlers[(2, 91)] = (s, m) =>
        {
            if (s.Account == null)
                return;
            MessageDate money = new MessageDate();
            money.InitMessageHead(3, 5, 16, 0, 0);
            money.WriteDate(1);
            server.Handlers[(3, 5)](s, money);
            MessageDate bag = new MessageDate();
            bag.InitMessageHead(2, 72, 16, 0, 0);
            bag.WriteDate((byte)1);
            server.Handlers[(2, 72)](s, bag);
        };
    }
}
