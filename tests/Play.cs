using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's scenes and commands. The engine stand-in is one static world, so the tests run
// one at a time.
public static class Play
{
	// The menu's leaderboard posts go through the HTTP proxy setting to this listener on 127.0.0.1,
	// which keeps each request line: no test reaches the named host.
	public static readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();

	[ModuleInitializer]
	internal static void Listen()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		Task.Run(async () => {
			while (true) {
				using TcpClient client = await listener.AcceptTcpClientAsync();
				using NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream);
				Requests.Enqueue(await reader.ReadLineAsync());
				while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) { }
				await stream.WriteAsync(System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
			}
		});
	}

	// A new game with only the given saved values, started at the scene.
	public static void Start(string scene, params (string key, object value)[] prefs)
	{
		PlayerPrefs.DeleteAll();
		foreach (var (key, value) in prefs) {
			Host.Prefs[key] = value;
		}
		Host.quit = false;
		Random.InitState(1);
		Game.Start(scene);
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands) {
			Assert.Equal("", Game.Do(command));
		}
	}

	public static int Pref(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static Vector3 At(string name)
	{
		return GameObject.Find(name).transform.position;
	}

	public static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<tk2dTextMesh>().text;
	}

	public static int Count(string tag)
	{
		return Host.Objects.Count(o => o.tag == tag && o && o.activeInHierarchy);
	}
}
