// Stand-in for the game's server: answers the PvP requests that PvpServerManager sends to
// heroevo_pvp.php, from the data the players send, kept in memory while it runs. It listens on
// http://localhost:5000 (or --urls); the game reaches it through http_proxy. Asked
// /reward?id=ID&rubies=R&stones=S, it leaves a reward for that player.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public class GameServer
{
	class Player
	{
		public string id;
		public int clearDungeon, score, rewardRubies, rewardStones;
		public int tickets = 5;
		public int fireCount = 3;
		public string seats, attacks, energies, speeds;
	}

	readonly List<Player> players = new List<Player>();

	public static void Main(string[] args)
	{
		var server = new GameServer();
		Build(args, () => server).Run();
	}

	/// <summary>The web server, answering from whichever state <paramref name="current"/> gives.</summary>
	public static WebApplication Build(string[] args, Func<GameServer> current)
	{
		WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
		builder.Logging.SetMinimumLevel(LogLevel.Warning);
		WebApplication app = builder.Build();
		app.MapGet("/heroevo_pvp.php", (HttpRequest request) => current().Answer(request.Query.ToDictionary(q => q.Key, q => q.Value.ToString())));
		app.MapGet("/reward", (string id, int rubies, int stones) => { current().Reward(id, rubies, stones); return "OK"; });
		return app;
	}

	public void Reward(string id, int rubies, int stones)
	{
		lock (players)
		{
			Player player = players.Find(p => p.id == id);
			if (player == null) return;
			player.rewardRubies += rubies;
			player.rewardStones += stones;
		}
	}

	static string Key(string id, int clearDungeon)
	{
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes("raldavo" + id + clearDungeon));
		return Convert.ToHexString(hash).ToLowerInvariant();
	}

	public string Answer(Dictionary<string, string> query)
	{
		string Get(string name) { return query.TryGetValue(name, out string value) ? value : null; }
		int Number(string name) { return int.Parse(Get(name)); }

		lock (players)
		{
			if (Get("Type_OppRanking") != null)
			{
				int score = Number(Get("Type_OppRanking") == "myranking" ? "PlayerPvpScore" : "OppPvpScore");
				return (1 + players.Count(p => p.score > score)).ToString();
			}

			string id = Get("ID") ?? "";
			Player player = players.Find(p => p.id == id);
			if (player == null && Get("Type") != "pvpmemberdata_upload") return "UserData_NO";
			int clearDungeon = Get("ClearDungeon") != null ? Number("ClearDungeon") : player.clearDungeon;
			if (Get("Key") != Key(id, clearDungeon)) return "Key_Error";

			if (Get("Type") == "pvpmemberdata_upload")
			{
				bool inserted = player == null;
				if (inserted) players.Add(player = new Player { id = id });
				player.clearDungeon = clearDungeon;
				player.seats = Get("PvpHeroSeat");
				player.attacks = Get("PvpHeroAttack");
				player.energies = Get("PvpHeroEnergy");
				player.speeds = Get("PvpHeroSpeed");
				return inserted ? "insert_OK" : "update_OK";
			}
			if (Get("Type_PvpPlay") != null)
			{
				player.score += Number("GetPvpScore");
				player.tickets = Math.Max(0, player.tickets - Number("TicketUsed"));
				player.fireCount = Math.Max(0, player.fireCount + Number("FireCharge") - Number("FireUsed"));
				// No one buys endless dragon fire here, so fireInfinite is always 0.
				return string.Join(";", player.id, player.tickets, player.score, 0, player.fireCount);
			}
			if (Get("Type_BattleSetting") != null)
			{
				int floor = Number("MatchingNum");
				Player opponent = players.Where(p => p != player && !p.seats.Split('|').Contains("0"))
					.OrderBy(p => Math.Abs(p.clearDungeon - floor)).FirstOrDefault();
				if (opponent == null) return "Matching_Fail";
				return string.Join(";", opponent.id, opponent.seats, opponent.attacks, opponent.energies, opponent.speeds, opponent.score);
			}
			if (Get("Type_Ranking") != null)
			{
				return string.Join("#", players.OrderByDescending(p => p.score).Take(10).Select(p => p.id + ";" + p.score));
			}
			if (Get("Type_Reward") != null)
			{
				if (player.rewardRubies == 0 && player.rewardStones == 0) return "";
				string reward = player.rewardRubies + ";" + player.rewardStones;
				player.rewardRubies = player.rewardStones = 0;
				return reward;
			}
			return "";
		}
	}
}
