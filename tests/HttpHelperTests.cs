using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// HttpHelper.VelnetraWWW is the retrying web request every hall call goes through.
public class HttpHelperTests
{
    class Runner : MonoBehaviour { }

    /// <summary>
    /// Binding port 0 lets the OS pick a free port. The listener is stopped before returning, so
    /// the port is only likely to stay free.
    /// </summary>
    static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    static (int result, WWW www) Run(string url, WWWForm form)
    {
        int result = -1;
        WWW got = null;
        Runner runner = new GameObject("runner").AddComponent<Runner>();
        runner.StartCoroutine(HttpHelper.VelnetraWWW(url, form, 2, 4f, 0f,
            (r, b, e, d, www, msg, args) => { result = r; got = www; }));
        Frames.RunUntil(() => result != -1, 10f);
        UnityEngine.Object.Destroy(runner.gameObject);
        return (result, got);
    }

    [Fact]
    public void PostsTheFormAndHandsBackTheReply()
    {
        int port = FreePort();
        using HttpListener server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        // Serves a single request and then stops answering.
        Task.Run(() =>
        {
            HttpListenerContext ctx = server.GetContext();
            string body = new System.IO.StreamReader(ctx.Request.InputStream).ReadToEnd();
            byte[] reply = System.Text.Encoding.UTF8.GetBytes("got " + body);
            ctx.Response.OutputStream.Write(reply, 0, reply.Length);
            ctx.Response.Close();
        });
        WWWForm form = new WWWForm();
        form.AddField("arr0", 7);
        var (result, www) = Run("http://127.0.0.1:" + port + "/x", form);
        Assert.Equal(0, result);
        // With no binary data the form is sent URL-encoded, so the body echoed back is arr0=7.
        Assert.Equal("got arr0=7", www.text);
    }

    [Fact]
    public void ReportsFailureWhenEveryAttemptFails()
    {
        var (result, www) = Run("http://127.0.0.1:" + FreePort() + "/x", null);
        Assert.Equal(1, result);
        Assert.Null(www);
    }
}
