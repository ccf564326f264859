using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// The game's client of its server, on "GQFFbListener". Every request is a GET to
/// CManager.sslserver + "/users/PAGE.php?secret=" + Global.secretKey + "&uniqueID=" + PlayerPrefs
/// "uniqueID" + the parameters below + "&junk=" + a random number, as CManager's upgrade requests
/// are. Every answer is a JSON object with "state" ("true" or "false"; "false" comes with an
/// "error" text). Numbers may come as JSON numbers or as strings.
/// - getupgradecosts.php: no more parameters. Answer {"state":"true","payload":{...}} with the
///   prices, each key named as its Global field: {defence,cannon,rof,exprad}_level_cost_{one..four},
///   {defence,cannon,rof,exprad}_level_diamond_cost_{one..four},
///   gatling_{defence,cannon,rof,heat}_level_cost_{one..four},
///   gatling_{defence,cannon,rof,heat}_level_diamond_cost_{one..four}, ammo_cost,
///   gatling_ammo_cost, healthpack_cost, mortar_cost, zoom_cost.
/// - getuserrecord.php: no more parameters. Answer {"state":"true","payload":{...}} with the
///   player's record, each key named as its Global field: player_cannon_coins, player_diamonds,
///   currentXP, currentLevel, player_cannon_damage_level, player_defence_reduction_level,
///   player_rof_level, player_explosion_radius_level, player_gatling_cannon_damage_level,
///   player_gatling_defence_reduction_level, player_gatling_rof_level, player_gatling_heat_level,
///   player_ammo_amount, player_gatling_ammo_amount, player_health_pack_amount,
///   player_mortar_amount, player_zoom_unlock.
/// - updatecoins.php: "&coins=N&xp=N&level=N", the player's totals. Answer {"state":"true"}.
/// - updatediamonds.php: "&diamonds=N", the player's total. Answer {"state":"true"}.
/// - reduceitem.php: "&extraName=NAME&amount=N" with NAME cannonammo, gatlingammo, healthpack or
///   mortar and N the number used since the last sync (above 0). Answer {"state":"true"}.
/// A key missing from a payload leaves its Global field as it is. A network error, bad JSON or
/// "state" "false" is only logged and leaves Global as it is.
/// </summary>
public class GQFbListener : MonoBehaviour
{
	public bool isDebugString = true;

	//read the player's record from the server once at the start
	public bool loadRecordOnStart = true;

	private void Start()
	{
		//what the game holds now is the baseline until the record comes
		SetBaselines();

		if(loadRecordOnStart)
			UpdateUserRecords();
	}

	/// <summary>
	/// Fills the upgrade, ammo and item prices in Global from the server.
	/// </summary>
	public void GetUpgradeCosts()
	{
		StartCoroutine(GetUpgradeCostsRoutine(new WWW(PageUrl("getupgradecosts", ""))));
	}

	/// <summary>
	/// Reads the player's record from the server into Global (coins, diamonds, XP, level, upgrade
	/// levels, ammo, health packs, mortars, scope) and applies the upgrade levels with SetLevels.
	/// </summary>
	public void UpdateUserRecords()
	{
		StartCoroutine(UpdateUserRecordsRoutine(new WWW(PageUrl("getuserrecord", ""))));
	}

	/// <summary>
	/// Sends the player's coins, XP and level.
	/// </summary>
	public void UpdateCoins(int coins, int xp, int level)
	{
		string url = PageUrl("updatecoins", "&coins="+coins+"&xp="+xp+"&level="+level);
		StartCoroutine(SendRoutine(new WWW(url), "updatecoins"));
	}

	/// <summary>
	/// Sends the player's diamonds.
	/// </summary>
	public void UpdateDiamonds(int diamonds)
	{
		string url = PageUrl("updatediamonds", "&diamonds="+diamonds);
		StartCoroutine(SendRoutine(new WWW(url), "updatediamonds"));
	}

	/// <summary>
	/// Sends the cannon balls fired since the last sync.
	/// </summary>
	public void ReduceCannonAmmo()
	{
		int used = Global.player_prev_ammo_amount - Global.player_ammo_amount;
		Global.player_prev_ammo_amount = Global.player_ammo_amount;
		SendUsed("cannonammo", used);
	}

	/// <summary>
	/// Sends the gatling rounds fired since the last sync.
	/// </summary>
	public void ReduceGatlingAmmo()
	{
		int used = Global.player_prev_gatling_ammo_amount - Global.player_gatling_ammo_amount;
		Global.player_prev_gatling_ammo_amount = Global.player_gatling_ammo_amount;
		SendUsed("gatlingammo", used);
	}

	/// <summary>
	/// Sends the health packs used since the last sync.
	/// </summary>
	public void ReduceHealthPacks()
	{
		int used = Global.player_prev_health_pack_amount - Global.player_health_pack_amount;
		Global.player_prev_health_pack_amount = Global.player_health_pack_amount;
		SendUsed("healthpack", used);
	}

	/// <summary>
	/// Sends the mortars used since the last sync.
	/// </summary>
	public void ReduceMortar()
	{
		int used = Global.player_prev_mortar_amount - Global.player_mortar_amount;
		Global.player_prev_mortar_amount = Global.player_mortar_amount;
		SendUsed("mortar", used);
	}

	//nothing used (or more than before, so nothing to take off) sends nothing
	private void SendUsed(string extraName, int used)
	{
		if(used <= 0)
			return;

		string url = PageUrl("reduceitem", "&extraName="+extraName+"&amount="+used);
		StartCoroutine(SendRoutine(new WWW(url), "reduceitem "+extraName));
	}

	private string PageUrl(string page, string parameters)
	{
		string url = CManager.sslserver+"/users/"+page+".php?secret="+Global.secretKey+
			             "&uniqueID="+PlayerPrefs.GetString("uniqueID")+
			             parameters+"&junk="+
			             Random.Range(3,99999999);
		if(isDebugString)
			Debug.Log("server: "+page+parameters);
		return url;
	}

	//the live amounts become the baselines the Reduce calls count from
	private void SetBaselines()
	{
		Global.player_prev_ammo_amount = Global.player_ammo_amount;
		Global.player_prev_gatling_ammo_amount = Global.player_gatling_ammo_amount;
		Global.player_prev_health_pack_amount = Global.player_health_pack_amount;
		Global.player_prev_mortar_amount = Global.player_mortar_amount;
	}

	private IEnumerator GetUpgradeCostsRoutine(WWW www)
	{
		yield return www;
		Dictionary<string, object> payload = ReadPayload(www, "getupgradecosts");
		if(payload == null)
			yield break;

		ReadInt(payload, "defence_level_cost_one", ref Global.defence_level_cost_one);
		ReadInt(payload, "defence_level_cost_two", ref Global.defence_level_cost_two);
		ReadInt(payload, "defence_level_cost_three", ref Global.defence_level_cost_three);
		ReadInt(payload, "defence_level_cost_four", ref Global.defence_level_cost_four);
		ReadInt(payload, "defence_level_diamond_cost_one", ref Global.defence_level_diamond_cost_one);
		ReadInt(payload, "defence_level_diamond_cost_two", ref Global.defence_level_diamond_cost_two);
		ReadInt(payload, "defence_level_diamond_cost_three", ref Global.defence_level_diamond_cost_three);
		ReadInt(payload, "defence_level_diamond_cost_four", ref Global.defence_level_diamond_cost_four);

		ReadInt(payload, "cannon_level_cost_one", ref Global.cannon_level_cost_one);
		ReadInt(payload, "cannon_level_cost_two", ref Global.cannon_level_cost_two);
		ReadInt(payload, "cannon_level_cost_three", ref Global.cannon_level_cost_three);
		ReadInt(payload, "cannon_level_cost_four", ref Global.cannon_level_cost_four);
		ReadInt(payload, "cannon_level_diamond_cost_one", ref Global.cannon_level_diamond_cost_one);
		ReadInt(payload, "cannon_level_diamond_cost_two", ref Global.cannon_level_diamond_cost_two);
		ReadInt(payload, "cannon_level_diamond_cost_three", ref Global.cannon_level_diamond_cost_three);
		ReadInt(payload, "cannon_level_diamond_cost_four", ref Global.cannon_level_diamond_cost_four);

		ReadInt(payload, "rof_level_cost_one", ref Global.rof_level_cost_one);
		ReadInt(payload, "rof_level_cost_two", ref Global.rof_level_cost_two);
		ReadInt(payload, "rof_level_cost_three", ref Global.rof_level_cost_three);
		ReadInt(payload, "rof_level_cost_four", ref Global.rof_level_cost_four);
		ReadInt(payload, "rof_level_diamond_cost_one", ref Global.rof_level_diamond_cost_one);
		ReadInt(payload, "rof_level_diamond_cost_two", ref Global.rof_level_diamond_cost_two);
		ReadInt(payload, "rof_level_diamond_cost_three", ref Global.rof_level_diamond_cost_three);
		ReadInt(payload, "rof_level_diamond_cost_four", ref Global.rof_level_diamond_cost_four);

		ReadInt(payload, "exprad_level_cost_one", ref Global.exprad_level_cost_one);
		ReadInt(payload, "exprad_level_cost_two", ref Global.exprad_level_cost_two);
		ReadInt(payload, "exprad_level_cost_three", ref Global.exprad_level_cost_three);
		ReadInt(payload, "exprad_level_cost_four", ref Global.exprad_level_cost_four);
		ReadInt(payload, "exprad_level_diamond_cost_one", ref Global.exprad_level_diamond_cost_one);
		ReadInt(payload, "exprad_level_diamond_cost_two", ref Global.exprad_level_diamond_cost_two);
		ReadInt(payload, "exprad_level_diamond_cost_three", ref Global.exprad_level_diamond_cost_three);
		ReadInt(payload, "exprad_level_diamond_cost_four", ref Global.exprad_level_diamond_cost_four);

		ReadInt(payload, "ammo_cost", ref Global.ammo_cost);

		ReadInt(payload, "gatling_defence_level_cost_one", ref Global.gatling_defence_level_cost_one);
		ReadInt(payload, "gatling_defence_level_cost_two", ref Global.gatling_defence_level_cost_two);
		ReadInt(payload, "gatling_defence_level_cost_three", ref Global.gatling_defence_level_cost_three);
		ReadInt(payload, "gatling_defence_level_cost_four", ref Global.gatling_defence_level_cost_four);
		ReadInt(payload, "gatling_defence_level_diamond_cost_one", ref Global.gatling_defence_level_diamond_cost_one);
		ReadInt(payload, "gatling_defence_level_diamond_cost_two", ref Global.gatling_defence_level_diamond_cost_two);
		ReadInt(payload, "gatling_defence_level_diamond_cost_three", ref Global.gatling_defence_level_diamond_cost_three);
		ReadInt(payload, "gatling_defence_level_diamond_cost_four", ref Global.gatling_defence_level_diamond_cost_four);

		ReadInt(payload, "gatling_cannon_level_cost_one", ref Global.gatling_cannon_level_cost_one);
		ReadInt(payload, "gatling_cannon_level_cost_two", ref Global.gatling_cannon_level_cost_two);
		ReadInt(payload, "gatling_cannon_level_cost_three", ref Global.gatling_cannon_level_cost_three);
		ReadInt(payload, "gatling_cannon_level_cost_four", ref Global.gatling_cannon_level_cost_four);
		ReadInt(payload, "gatling_cannon_level_diamond_cost_one", ref Global.gatling_cannon_level_diamond_cost_one);
		ReadInt(payload, "gatling_cannon_level_diamond_cost_two", ref Global.gatling_cannon_level_diamond_cost_two);
		ReadInt(payload, "gatling_cannon_level_diamond_cost_three", ref Global.gatling_cannon_level_diamond_cost_three);
		ReadInt(payload, "gatling_cannon_level_diamond_cost_four", ref Global.gatling_cannon_level_diamond_cost_four);

		ReadInt(payload, "gatling_rof_level_cost_one", ref Global.gatling_rof_level_cost_one);
		ReadInt(payload, "gatling_rof_level_cost_two", ref Global.gatling_rof_level_cost_two);
		ReadInt(payload, "gatling_rof_level_cost_three", ref Global.gatling_rof_level_cost_three);
		ReadInt(payload, "gatling_rof_level_cost_four", ref Global.gatling_rof_level_cost_four);
		ReadInt(payload, "gatling_rof_level_diamond_cost_one", ref Global.gatling_rof_level_diamond_cost_one);
		ReadInt(payload, "gatling_rof_level_diamond_cost_two", ref Global.gatling_rof_level_diamond_cost_two);
		ReadInt(payload, "gatling_rof_level_diamond_cost_three", ref Global.gatling_rof_level_diamond_cost_three);
		ReadInt(payload, "gatling_rof_level_diamond_cost_four", ref Global.gatling_rof_level_diamond_cost_four);

		ReadInt(payload, "gatling_heat_level_cost_one", ref Global.gatling_heat_level_cost_one);
		ReadInt(payload, "gatling_heat_level_cost_two", ref Global.gatling_heat_level_cost_two);
		ReadInt(payload, "gatling_heat_level_cost_three", ref Global.gatling_heat_level_cost_three);
		ReadInt(payload, "gatling_heat_level_cost_four", ref Global.gatling_heat_level_cost_four);
		ReadInt(payload, "gatling_heat_level_diamond_cost_one", ref Global.gatling_heat_level_diamond_cost_one);
		ReadInt(payload, "gatling_heat_level_diamond_cost_two", ref Global.gatling_heat_level_diamond_cost_two);
		ReadInt(payload, "gatling_heat_level_diamond_cost_three", ref Global.gatling_heat_level_diamond_cost_three);
		ReadInt(payload, "gatling_heat_level_diamond_cost_four", ref Global.gatling_heat_level_diamond_cost_four);

		ReadInt(payload, "gatling_ammo_cost", ref Global.gatling_ammo_cost);
		ReadInt(payload, "healthpack_cost", ref Global.healthpack_cost);
		ReadInt(payload, "mortar_cost", ref Global.mortar_cost);
		ReadInt(payload, "zoom_cost", ref Global.zoom_cost);
	}

	private IEnumerator UpdateUserRecordsRoutine(WWW www)
	{
		yield return www;
		Dictionary<string, object> payload = ReadPayload(www, "getuserrecord");
		if(payload == null)
			yield break;

		ReadInt(payload, "player_cannon_coins", ref Global.player_cannon_coins);
		ReadInt(payload, "player_diamonds", ref Global.player_diamonds);
		ReadInt(payload, "currentXP", ref Global.currentXP);
		ReadInt(payload, "currentLevel", ref Global.currentLevel);

		ReadInt(payload, "player_cannon_damage_level", ref Global.player_cannon_damage_level);
		ReadInt(payload, "player_defence_reduction_level", ref Global.player_defence_reduction_level);
		ReadInt(payload, "player_rof_level", ref Global.player_rof_level);
		ReadInt(payload, "player_explosion_radius_level", ref Global.player_explosion_radius_level);

		ReadInt(payload, "player_gatling_cannon_damage_level", ref Global.player_gatling_cannon_damage_level);
		ReadInt(payload, "player_gatling_defence_reduction_level", ref Global.player_gatling_defence_reduction_level);
		ReadInt(payload, "player_gatling_rof_level", ref Global.player_gatling_rof_level);
		ReadInt(payload, "player_gatling_heat_level", ref Global.player_gatling_heat_level);

		ReadInt(payload, "player_ammo_amount", ref Global.player_ammo_amount);
		ReadInt(payload, "player_gatling_ammo_amount", ref Global.player_gatling_ammo_amount);
		ReadInt(payload, "player_health_pack_amount", ref Global.player_health_pack_amount);
		ReadInt(payload, "player_mortar_amount", ref Global.player_mortar_amount);
		ReadInt(payload, "player_zoom_unlock", ref Global.player_zoom_unlock);

		//the server's amounts are what later use is counted from
		SetBaselines();

		//the upgrade levels only reach the stats through SetLevels
		Global.SetLevels();
		GameObject manager = GameObject.Find("LevelManager");
		if(manager != null)
			manager.SendMessage("ShowCannonStats", SendMessageOptions.DontRequireReceiver);
	}

	//for the pages that only answer with a state
	private IEnumerator SendRoutine(WWW www, string what)
	{
		yield return www;
		if(www.error != null)
		{
			Debug.Log("Error sending "+what+": "+www.error);
			yield break;
		}
		Dictionary<string, object> answer = Json.Deserialize(www.text) as Dictionary<string, object>;
		if(answer == null || !IsStateTrue(answer))
		{
			Debug.Log("Server refused "+what+": "+ErrorText(answer));
		}
	}

	//the payload of a "true" answer, or null after logging why there is none
	private Dictionary<string, object> ReadPayload(WWW www, string what)
	{
		if(www.error != null)
		{
			Debug.Log("Error reading "+what+": "+www.error);
			return null;
		}
		Dictionary<string, object> answer = Json.Deserialize(www.text) as Dictionary<string, object>;
		if(answer == null || !IsStateTrue(answer))
		{
			Debug.Log("Server refused "+what+": "+ErrorText(answer));
			return null;
		}
		object payload;
		if(!answer.TryGetValue("payload", out payload) || !(payload is Dictionary<string, object>))
		{
			Debug.Log("No payload in "+what);
			return null;
		}
		return (Dictionary<string, object>)payload;
	}

	private static bool IsStateTrue(Dictionary<string, object> answer)
	{
		object state;
		return answer.TryGetValue("state", out state) && state != null && state.ToString().ToLower() == "true";
	}

	private static string ErrorText(Dictionary<string, object> answer)
	{
		object error;
		if(answer != null && answer.TryGetValue("error", out error) && error != null)
			return error.ToString();
		return "no answer";
	}

	//sets field from a number or a number string under key; anything else leaves it
	private static void ReadInt(Dictionary<string, object> payload, string key, ref int field)
	{
		object value;
		if(!payload.TryGetValue(key, out value) || value == null)
			return;

		if(value is long || value is int || value is double)
		{
			field = System.Convert.ToInt32(value);
			return;
		}
		int number;
		if(int.TryParse(value.ToString(), out number))
			field = number;
	}
}
