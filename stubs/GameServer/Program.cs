// Stand-in for the game's servers: starts the login server, the game server and the web server
// on 127.0.0.1 (ports: see Settings) and runs until stopped.
using System;
using System.Threading;

class Program
{
    static void Main()
    {
        Settings settings = new Settings();
        Hall hall = new Hall(settings);

        MessageServer login = new MessageServer(hall, "login");
        new LoginHandlers(hall, login);
        MessageServer game = new MessageServer(hall, "game");
        new GameHandlers(hall, game);
        DeskHandlers desks = new DeskHandlers(hall, game);
        MoneyHandlers money = new MoneyHandlers(hall, game);
        money.Given += desks.Thrown;
        new ChatHandlers(hall, game);
        ConfigFiles config = new ConfigFiles(settings.ConfigDir);
        WebServer web = new WebServer(hall, config);
        new RewardRoutes(hall, web);
        new RedPacketHandlers(hall, game, web);
        new PrizeRoutes(hall, web);
        new MoneyRoutes(hall, web, money, config);
        new PhoneRoutes(hall, web);
        HeadRoutes heads = new HeadRoutes(hall, web);
        new ThirdAccountRoutes(hall, web, heads);
        new PayRoutes(hall, web);
        PushServer push = new PushServer(hall);
        FriendRoutes friends = new FriendRoutes(hall, web, push);
        new HiddenShopRoutes(hall, web, money, friends);
        new DayTaskRoutes(hall, web);
        new LuckyCardRoutes(hall, web);
        new RefreshHandler(game);
        new MatchHandlers(hall, game, web, desks);
        new CaishenRoutes(hall, web, config);
        new ShareRoutes(hall, web);
        new AdsRoutes(hall, web);
        new GuildRoutes(hall, web);
        new SettingRoutes(hall, web);

        login.Start(settings.LoginPort);
        game.Start(settings.GamePort);
        web.Start();
        new ChatRoutes(hall, web, push);
        push.Start(settings.PushPort);
        Console.WriteLine("ready");
        while (settings.ParentPid == 0 || !Exited(settings.ParentPid))
            Thread.Sleep(1000);
    }

    static bool Exited(int pid)
    {
        try { return System.Diagnostics.Process.GetProcessById(pid).HasExited; }
        catch (ArgumentException) { return true; }
    }
}
