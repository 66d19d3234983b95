// Stand-in for Stan's Assets game services: Singleton<T>, the leaderboard and achievement manager
// (scores and achievements are logged, nothing is sent) and the Google Play player, whose
// id comes from PLAYER_ID, else a fixed local id; SIGNED_IN=no plays signed out. Signing in is a
// service that is not rebuilt.
using UnityEngine;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					var go = new GameObject(typeof(T).Name);
					instance = go.AddComponent<T>();
					DontDestroyOnLoad(go);
				}
				return instance;
			}
		}
	}
}

public class UM_GameServiceManager : SA.Common.Pattern.Singleton<UM_GameServiceManager>
{
	public void SubmitScore(string leaderboardId, long score)
	{
		Debug.Log("score " + leaderboardId + " " + score);
	}

	public void UnlockAchievement(string achievementId)
	{
		Debug.Log("achievement " + achievementId);
	}
}

public class GooglePlayerTemplate
{
	public string playerId;
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
	/// <summary>Null while signed out (SIGNED_IN=no).</summary>
	public GooglePlayerTemplate player = System.Environment.GetEnvironmentVariable("SIGNED_IN") == "no" ? null : new GooglePlayerTemplate
	{
		playerId = System.Environment.GetEnvironmentVariable("PLAYER_ID") ?? "local-player"
	};
}
