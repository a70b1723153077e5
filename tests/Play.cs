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
		Host.Release();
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

	public static GameObject[] Tagged(string tag)
	{
		return Host.Objects.Where(o => o.tag == tag && o && o.activeInHierarchy).ToArray();
	}
}

// The GamePlay scene's parts that the tests reach for.
public static class Road1
{
	public static GameObject Ship { get { return GameObject.Find("player"); } }

	// Puts the named object of the road onto the ship, where they touch at the next frame.
	public static GameObject OntoShip(string name)
	{
		GameObject g = GameObject.Find(name);
		g.transform.position = Ship.transform.position;
		return g;
	}

	// Each hit is a clone of the ship's bullet, fire bullet or missile prefab, or else an object with
	// that tag, put on the target, where they touch at the next frame.
	public static void Hit(GameObject target, params string[] hits)
	{
		Character ship = Ship.GetComponent<Character>();
		foreach (string hit in hits) {
			GameObject prefab = hit == "dan1" ? ship.dan1 : hit == "dan_lua" ? ship.dan_lua : hit == "ten_lua" ? ship.ten_lua : null;
			if (prefab) {
				Object.Instantiate(prefab, target.transform.position, prefab.transform.rotation);
			} else {
				GameObject g = new GameObject(hit);
				g.tag = hit;
				g.transform.position = target.transform.position;
				g.AddComponent<BoxCollider2D>();
			}
		}
	}

	// The pickups that enemies dropped on the road.
	public static int Drops()
	{
		return Host.Objects.Count(o => o.name.EndsWith("(Clone)") && o.transform.parent == GameObject.Find("road").transform && LoadItem.listOfItem.Any(i => i.tag == o.tag));
	}
}
