/*
 * Signs the player into Google Play Games and posts scores and achievements through Unity's Social
 * API. One persistent instance, held in _Instance, configures and activates the platform in Awake,
 * then Start attempts sign-in unless the player declined earlier. PlayerPrefs key YESGPGS records
 * any past success, while NOGPGS records a failure with no earlier success and stops automatic
 * sign-in. A successful sign-in posts the stored distance, income and passenger totals, then runs
 * onLoggedIn subscribers. The reporting methods return silently while unauthenticated.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

namespace VeltaRo
{
	/*

		* Please Make Sure you're Enable the API.
		* https://developers.google.com/games/services/console/enabling
		* You also should configure OAuth Consent Screen
		* https://console.cloud.google.com/apis/credentials/consent

	 */
	public class GooglePlayGameServices : MonoBehaviour
	{
		public static GooglePlayGameServices _Instance;

		public delegate void OnLoggedIn ();

		public static event OnLoggedIn	onLoggedIn;

		public Text	debugLabel;

		private DateTime totalPlayTime;

		public static bool LoggedIn
		{
			get
			{
				return Social.localUser.authenticated;
			}
		}
		public static string PlayerEmail
		{
			get
			{
				return (Social.localUser as PlayGamesLocalUser).Email;
			}
		}

		
		void Awake()
		{
			// A second copy destroys its own GameObject, so only the first instance survives scene
			// loads and stays in the static reference.
			if(_Instance != null && _Instance != this)
			{
				DestroyImmediate(this.gameObject);
				return;
			}
			
			_Instance = this;
			// The object is moved to the scene root before DontDestroyOnLoad, which applies only
			// to root objects.
			transform.SetParent(null); 
			DontDestroyOnLoad(this.gameObject);

            // Requests an email address and an ID token but no server auth code; the email is
            // later read through PlayerEmail.
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
              .RequestServerAuthCode(false)
              .RequestEmail()
              .RequestIdToken()
              .Build();


            PlayGamesPlatform.InitializeInstance(config);

			

            PlayGamesPlatform.DebugLogEnabled = true; 
			PlayGamesPlatform.Activate();
		}

		// Use this for initialization
		void Start () 
		{
			if(!LoggedIn && !PlayerPrefs.HasKey("NOGPGS"))
			{
				SignIn();
			}
		}

		public void TrySignIn()
		{
			SignIn();
		}

		public static void SignIn()
		{
		    Social.localUser.Authenticate((bool success) => 
			{
				if(success)
				{
					PlayGamesPlatform.Instance.GetServerAuthCode();
					PlayerPrefs.SetInt("YESGPGS", 1);

					if(PlayerPrefs.HasKey("NOGPGS"))
						PlayerPrefs.DeleteKey("NOGPGS");
						
					// Distance is cast to int because the leaderboard call takes an integer score.
					ReportScore("YOUR_DISTANCE_LEADERBOARD_ID", (int)EasySaveManager.Distance);
					ReportScore("YOUR_INCOME_LEADERBOARD_ID", EasySaveManager.Income);
					ReportScore("YOUR_PASSENGER_LEADERBOARD_ID", EasySaveManager.Passenger);

					if(onLoggedIn != null)
						onLoggedIn();

					_Instance.DebugMessage("Successfully login.");
					_Instance.DebugMessage("Email: " + PlayerEmail);

				}
				else
				{
					if(!PlayerPrefs.HasKey("YESGPGS"))
						PlayerPrefs.SetInt("NOGPGS", 1);

					_Instance.DebugMessage("Failed to login.");
				}
			});
		}

		public static void IncrementAchievement(string id, int value)
		{
			if(!LoggedIn)
			{
				return;
			}

			// The callback ignores the result, so a failed increment leaves no message.
			PlayGamesPlatform.Instance.IncrementAchievement(id, value, (bool success) => 
			{
			});
		}

		public static void UnlockAchievement(string id)
		{
			if(!LoggedIn)
			{
				return;
			}

			// Reporting 100 percent progress unlocks the achievement outright.
			Social.ReportProgress(id, 100.0f, (bool success)=> 
			{
				if(success)
				{
					_Instance.DebugMessage("Achievement Unlocked.");
				}
				else
				{
					_Instance.DebugMessage("Failed to unlock achievement.");
				}
			});
		}

		public static void ReportScore(string id, int score)
		{
			if(!LoggedIn)
			{
				return;
			}

			Social.ReportScore(score, id, (bool success)=> 
			{
				if(success)
				{
					_Instance.DebugMessage("Successfully report score.");
				}
				else
				{
					_Instance.DebugMessage("Failed to report score.");
				}
			});
		}

		public void ShowAchievements()
		{
			if(LoggedIn)
			{
				onLoggedIn -= ShowAchievements;
				Social.ShowAchievementsUI();
			}
			else
			{
				// Queues this method once on onLoggedIn so it runs again after a successful sign-in,
				// then takes itself off and opens the UI.
				onLoggedIn -= ShowAchievements;
				onLoggedIn += ShowAchievements;
				SignIn();
			}
		}

		public void ShowLeaderboard()
		{
			if(LoggedIn)
			{
				onLoggedIn -= ShowLeaderboard;
				Social.ShowLeaderboardUI();
			}
			else
			{
				onLoggedIn -= ShowLeaderboard;
				onLoggedIn += ShowLeaderboard;
				SignIn();
			}
		}

		void DebugMessage(string m)
		{
			// Messages are appended only when a label is assigned, each on its own line.
			if(debugLabel)
			{
				debugLabel.text += "\n"+m;
			}
		}
	}
}
