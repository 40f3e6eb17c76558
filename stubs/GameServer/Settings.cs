// Stand-in for the game's servers: where they listen. Each value comes from an argument
// (--login-port N, --game-port N, --http-port N, --config DIR), else an environment variable
// (GAMESERVER_LOGIN_PORT, GAMESERVER_GAME_PORT, GAMESERVER_HTTP_PORT, GAMESERVER_CONFIG), else the default.
using System;

class Settings
{
    public static string Host { get { return Get("host", "GAMESERVER_HOST", "127.0.0.1"); } }
    public static int RobotMs { get { return Get("robot-ms", "GAMESERVER_ROBOT_MS", 300); } }     // a robot's time to act
    public static int MatchSecs { get { return Get("match-secs", "GAMESERVER_MATCH_SECS", 120); } }  // a match round's sign-up time
    public static int AppVercode { get { return Get("app-vercode", "GAMESERVER_APP_VERCODE", 1); } }  // the app's current version (URL_CheckVer)

    public int LoginPort = Get("login-port", "GAMESERVER_LOGIN_PORT", 4002);
    public int GamePort = Get("game-port", "GAMESERVER_GAME_PORT", 4003);
    public int HttpPort = Get("http-port", "GAMESERVER_HTTP_PORT", 18080);
    public int PushPort = Get("push-port", "GAMESERVER_PUSH_PORT", 8292);
    public int ParentPid = Get("parent", "GAMESERVER_PARENT", 0);   // stops when this process ends
    public string ConfigDir = Get("config", "GAMESERVER_CONFIG", (string)null);

    static string[] args = Environment.GetCommandLineArgs();

    static string Get(string arg, string env, string def)
    {
        int i = Array.IndexOf(args, "--" + arg);
        if (i > 0 && i + 1 < args.Length)
            return args[i + 1];
        return Environment.GetEnvironmentVariable(env) ?? def;
    }

    static int Get(string arg, string env, int def)
    {
        string value = Get(arg, env, (string)null);
        return value != null ? int.Parse(value) : def;
    }

    public string HttpRoot
    {
        get { return "http://" + Host + ":" + HttpPort + "/"; }
    }
}
