// Stand-in for the game's server: the settings files, upgrade.php and the pages GQFbListener calls, on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

/// <summary>
/// Serves GET /cannondefense/{a,b}setup.txt and /cannon/1000/users/PAGE.php (upgrade, getupgradecosts,
/// getuserrecord, updatecoins, updatediamonds, reduceitem); anything else is 404. Each player's record
/// is kept in memory by uniqueID, keyed by the Global field names GQFbListener reads. Answers are
/// JSON objects with "state" "true" or "false" (and "error", "payload").
/// </summary>
public sealed class GameServer : IDisposable
{
	static readonly string[] Ordinals = { "one", "two", "three", "four" };

	//request key weaponName/upgradeName (items: /extraName) -> record field and price name
	static readonly Dictionary<string, string[]> Goods = new Dictionary<string, string[]>
	{
		{ "cannon/def", new[] { "player_defence_reduction_level", "defence" } },
		{ "cannon/cannon", new[] { "player_cannon_damage_level", "cannon" } },
		{ "cannon/rof", new[] { "player_rof_level", "rof" } },
		{ "cannon/exprad", new[] { "player_explosion_radius_level", "exprad" } },
		{ "cannon/ammo", new[] { "player_ammo_amount", "ammo" } },
		{ "gatling/def", new[] { "player_gatling_defence_reduction_level", "gatling_defence" } },
		{ "gatling/cannon", new[] { "player_gatling_cannon_damage_level", "gatling_cannon" } },
		{ "gatling/rof", new[] { "player_gatling_rof_level", "gatling_rof" } },
		{ "gatling/exprad", new[] { "player_gatling_heat_level", "gatling_heat" } },
		{ "gatling/ammo", new[] { "player_gatling_ammo_amount", "gatling_ammo" } },
		{ "/healthpack", new[] { "player_health_pack_amount", "healthpack" } },
		{ "/mortar", new[] { "player_mortar_amount", "mortar" } },
		{ "/zoom", new[] { "player_zoom_unlock", "zoom" } }
	};

	//reduceitem.php's extraName -> record field
	static readonly Dictionary<string, string> Used = new Dictionary<string, string>
	{
		{ "cannonammo", "player_ammo_amount" },
		{ "gatlingammo", "player_gatling_ammo_amount" },
		{ "healthpack", "player_health_pack_amount" },
		{ "mortar", "player_mortar_amount" }
	};

	/// <summary>
	/// Prices by Global field name, as getupgradecosts.php sends them: the coin prices Global.OnAwake
	/// sets and diamond prices for the cannon upgrades. A good with no price here (the Gatling, which
	/// the battle does not have) answers "Currency is not supported".
	/// </summary>
	public readonly Dictionary<string, long> Costs = new Dictionary<string, long>
	{
		{ "ammo_cost", 75 },
		{ "healthpack_cost", 25 },
		{ "mortar_cost", 50 },
		{ "zoom_cost", 250 }
	};

	/// <summary>How long a cannon stat must wait after it was raised before it can be raised again.</summary>
	public TimeSpan UpgradeWait = TimeSpan.FromSeconds(60);

	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<string, Dictionary<string, long>> records = new Dictionary<string, Dictionary<string, long>>();
	readonly Dictionary<string, DateTime> readyAt = new Dictionary<string, DateTime>();
	readonly object gate = new object();

	/// <summary>The address to give the game, e.g. http://127.0.0.1:8787 (no slash at the end).</summary>
	public string Url { get; private set; }

	/// <summary>Starts serving on 127.0.0.1:port; port 0 takes a free one.</summary>
	public GameServer(int port)
	{
		foreach(string stat in new[] { "defence", "cannon", "rof", "exprad" })
		{
			for(int i = 0; i < 4; i++)
			{
				Costs[stat + "_level_cost_" + Ordinals[i]] = new long[] { 200, 400, 750, 1250 }[i];
				Costs[stat + "_level_diamond_cost_" + Ordinals[i]] = 5 * (i + 1);
			}
		}
		if(port == 0)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		Url = "http://127.0.0.1:" + port;
		listener.Prefixes.Add(Url + "/");
		listener.Start();
		Task.Run(Serve);
	}

	/// <summary>
	/// The live record of a player (uniqueID "" is the game's usual one), made as a new player's on
	/// first use: what Global.OnAwake gives (5000 cannon balls, everything else 0).
	/// </summary>
	public Dictionary<string, long> Record(string uniqueID)
	{
		lock(gate)
		{
			Dictionary<string, long> record;
			if(!records.TryGetValue(uniqueID ?? "", out record))
			{
				record = new Dictionary<string, long>();
				foreach(string field in new[] { "player_cannon_coins", "player_diamonds", "currentXP", "currentLevel",
					"player_cannon_damage_level", "player_defence_reduction_level", "player_rof_level",
					"player_explosion_radius_level", "player_gatling_cannon_damage_level",
					"player_gatling_defence_reduction_level", "player_gatling_rof_level", "player_gatling_heat_level",
					"player_ammo_amount", "player_gatling_ammo_amount", "player_health_pack_amount",
					"player_mortar_amount", "player_zoom_unlock" })
					record[field] = 0;
				record["player_ammo_amount"] = 5000;
				records[uniqueID ?? ""] = record;
			}
			return record;
		}
	}

	public void Dispose()
	{
		listener.Close();
	}

	async Task Serve()
	{
		while(true)
		{
			HttpListenerContext context;
			try
			{
				context = await listener.GetContextAsync();
			}
			catch(Exception)
			{
				return;
			}
			int status = 200;
			string body;
			try
			{
				lock(gate)
					body = Page(context.Request.Url);
				if(body == null)
				{
					status = 404;
					body = "not found";
				}
			}
			catch(Exception e)
			{
				status = 400;
				body = Answer("false", e.Message, null);
			}
			byte[] data = Encoding.UTF8.GetBytes(body);
			context.Response.StatusCode = status;
			context.Response.ContentLength64 = data.Length;
			context.Response.OutputStream.Write(data, 0, data.Length);
			context.Response.Close();
		}
	}

	//the answer to a path and query, or null for 404
	string Page(Uri url)
	{
		string path = url.AbsolutePath;
		if(path == "/cannondefense/asetup.txt" || path == "/cannondefense/bsetup.txt")
		{
			using(Stream s = typeof(GameServer).Assembly.GetManifestResourceStream(Path.GetFileName(path)))
			using(var reader = new StreamReader(s))
				return reader.ReadToEnd();
		}
		const string users = "/cannon/1000/users/";
		if(!path.StartsWith(users))
			return null;

		var q = new Dictionary<string, string>();
		foreach(string part in url.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = part.IndexOf('=');
			q[Uri.UnescapeDataString(eq < 0 ? part : part.Substring(0, eq))] = eq < 0 ? "" : Uri.UnescapeDataString(part.Substring(eq + 1));
		}
		string id;
		q.TryGetValue("uniqueID", out id);
		Dictionary<string, long> record = Record(id);
		switch(path.Substring(users.Length))
		{
			case "getupgradecosts.php":
				return Answer("true", null, Costs);
			case "getuserrecord.php":
				return Answer("true", null, record);
			case "updatecoins.php":
				record["player_cannon_coins"] = long.Parse(q["coins"]);
				record["currentXP"] = long.Parse(q["xp"]);
				record["currentLevel"] = long.Parse(q["level"]);
				return Answer("true", null, null);
			case "updatediamonds.php":
				record["player_diamonds"] = long.Parse(q["diamonds"]);
				return Answer("true", null, null);
			case "reduceitem.php":
				string field = Used[q["extraName"]];
				record[field] = Math.Max(0, record[field] - long.Parse(q["amount"]));
				return Answer("true", null, null);
			case "upgrade.php":
				return Upgrade(q, record, id ?? "");
		}
		return null;
	}

	string Upgrade(Dictionary<string, string> q, Dictionary<string, long> record, string id)
	{
		string weapon, name;
		q.TryGetValue("weaponName", out weapon);
		if(!q.TryGetValue("upgradeName", out name))
			q.TryGetValue("extraName", out name);
		string key = weapon + "/" + name;
		string[] good;
		if(!Goods.TryGetValue(key, out good))
			return Answer("false", "Currency is not supported for this upgrade (cost= -1)", null);
		string field = good[0];
		bool leveled = field.EndsWith("_level");
		bool timed = leveled && weapon == "cannon";
		TimeSpan left = TimeSpan.Zero;
		DateTime ready;
		if(timed && readyAt.TryGetValue(id + "/" + field, out ready))
			left = ready - DateTime.UtcNow;
		int minutes = (int)Math.Ceiling(left.TotalMinutes);

		//the game asks whether a wait is over
		if(q.ContainsKey("upgradecheck"))
			return minutes > 0 ? Answer("false", "timetillupgrade", minutes) : Answer("true", null, null);

		if((leveled && record[field] >= 4) || (field == "player_zoom_unlock" && record[field] >= 1))
			return Answer("false", "maximum", null);
		if(minutes > 0)
			return Answer("false", "timetillupgrade", minutes);

		bool diamonds = q.ContainsKey("diamonds");
		string price = leveled
			? good[1] + "_level_" + (diamonds ? "diamond_" : "") + "cost_" + Ordinals[record[field]]
			: good[1] + (diamonds ? "_diamond" : "") + "_cost";
		long cost;
		if(!Costs.TryGetValue(price, out cost) || cost <= 0)
			return Answer("false", "Currency is not supported for this upgrade (cost= -1)", null);
		string purse = diamonds ? "player_diamonds" : "player_cannon_coins";
		if(record[purse] < cost)
			return Answer("false", "Not enought Coins", null);

		record[purse] -= cost;
		string amount;
		record[field] += leveled || !q.TryGetValue("amount", out amount) ? 1 : long.Parse(amount);
		if(timed)
			readyAt[id + "/" + field] = DateTime.UtcNow + UpgradeWait;
		return Answer("true", null, null);
	}

	static string Answer(string state, string error, object payload)
	{
		var answer = new Dictionary<string, object> { { "state", state } };
		if(error != null)
			answer["error"] = error;
		if(payload != null)
			answer["payload"] = payload;
		return JsonSerializer.Serialize(answer);
	}
}
