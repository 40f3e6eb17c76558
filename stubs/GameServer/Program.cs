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
        new DeskHandlers(hall, game);
        WebServer web = new WebServer(hall, new ConfigFiles(settings.ConfigDir));

        login.Start(settings.LoginPort);
        game.Start(settings.GamePort);
        web.Start();
        Console.WriteLine("ready");
        Thread.Sleep(Timeout.Infinite);
    }
}
