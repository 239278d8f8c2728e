/*
 * Runs HttpConnection in real time against a local TCP server or a closed port, reached through
 * HttpClient.DefaultProxy, and checks what it prints. RunUntil pumps frames until the expected
 * text appears.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// HttpConnection through WWW, with HttpClient's proxy pointed at this machine.
public class HttpConnectionTests
{
    public HttpConnectionTests()
    {
        Engine.Reset();
    }

    // Runs HttpConnection's frames, with real time between them, until the console shows expected.
    private static string RunUntil(string expected)
    {
        return ComponentTests.Output(output =>
        {
            new GameObject("Update").AddComponent<HttpConnection>();
            // At most 500 frames with 20 ms sleeps, about ten seconds, then three more frames so
            // trailing output is caught.
            for (int i = 0; i < 500 && !output.ToString().Contains(expected); i++)
            {
                Engine.RunFrame();
                Thread.Sleep(20);
            }
            Engine.RunFrames(3);
        });
    }

    [Fact]
    public void LogsTheSizeAndTextThatTheUpdateServerSent()
    {
        // Port 0 lets the system pick a free port, read back from LocalEndpoint.
        TcpListener server = UpdateServer.Start(0);
        try
        {
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
            string output = RunUntil("version :");
            string text = File.ReadAllText(UpdateServer.VersionFile);
            Assert.Contains("size : " + text.Length, output);
            Assert.Contains("version : " + text, output);
            Assert.DoesNotContain("error", output);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void LogsTheErrorWhenNothingListensAtTheProxyAndGoesOn()
    {
        // Starting and stopping a listener finds a port that nothing listens on, so the request
        // must fail.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        closed.Stop();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port);
        string output = RunUntil("error : ");
        Assert.Contains("error : ", output);
        Assert.DoesNotContain("size : ", output);
    }
}
