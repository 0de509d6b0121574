/*
 * Wraps the Google Play Games platform for achievements. Ids maps readable names to the
 * achievement id constants; ReportProgress unlocks an achievement outright at 100 percent, and
 * IncrementAchievement adds steps to an incremental one. LogIn authenticates the local user
 * through Unity's Social API, and LogInAndShowAchievements chains that login into
 * ShowAchievements. ShowAchievements opens the achievement screen only when the user is already
 * authenticated. Every report only logs its success or failure; nothing is retried or queued.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class SocialController
{

	/// <summary>
	/// These are static fields rather than constants, so each is read from GPGSIds when the class
	/// is first used; callers pass them to ReportProgress or IncrementAchievement.
	/// </summary>
	public static class Ids
	{
		public static string Walkthrough = GPGSIds.achievement_addicted_to_assistant;
		public static string EscapeNinja = GPGSIds.achievement_escape_ninja;
		public static string Restaurator = GPGSIds.achievement_restaurator;
		public static string NovicePuzzler = GPGSIds.achievement_novice_puzzler;
		public static string Craftsman = GPGSIds.achievement_craftsman;
		public static string EscapeArtist = GPGSIds.achievement_escape_artist;
		public static string MasterOfPuzzles = GPGSIds.achievement_master_of_puzzles;
		public static string SharpEye = GPGSIds.achievement_sharp_eye;
		public static string SaviorsOfDoors = GPGSIds.achievement_savior_of_doors;
		public static string SeriousPuzzler = GPGSIds.achievement_serious_puzzler;
		public static string Alphabet = GPGSIds.achievement_alphabet;
		public static string Lightsaber = GPGSIds.achievement_lightsaber;
		public static string LordOfTheKeys = GPGSIds.achievement_lord_of_the_keys;
		public static string Weightlifter = GPGSIds.achievement_weightlifter;
		public static string NiceAndTidy = GPGSIds.achievement_nice_and_tidy;
		public static string PuzzleCommander = GPGSIds.achievement_puzzle_commander;
		public static string Poseidon = GPGSIds.achievement_poseidon;
		public static string VincentVanPainter = GPGSIds.achievement_vincent_van_painter;
		public static string Grandmaster = GPGSIds.achievement_grandmaster;
	}

	public static void ReportProgress(string id)
	{
		PlayGamesPlatform.Instance
			.ReportProgress(id, 100, (result) => {
				Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
			});
	}

	public static void IncrementAchievement(string id, int steps)
	{
		PlayGamesPlatform.Instance
			.IncrementAchievement(id, steps, (result) => {
				Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
			});
	}	
	
	/// <summary>
	/// The optional callback receives the bool success flag from Authenticate.
	/// </summary>
	public static void LogIn(Action<bool> callback = null)
	{
		Social.localUser.Authenticate(callback);		
	}

	public static void ShowAchievements()
	{
		// Without an authenticated user the UI call is skipped and only a log line is written, so
		// callers that need the screen should go through LogInAndShowAchievements.
		if (PlayGamesPlatform.Instance.localUser.authenticated) {
			PlayGamesPlatform.Instance.ShowAchievementsUI ();
		} else {
			Debug.Log ("Cannot show Achievements, not logged in");
		}
	}

	public static void LogInAndShowAchievements()
	{
		LogIn (callback => {
			// Here callback is the bool success flag from Authenticate, not a delegate.
			if (callback) {
				ShowAchievements ();
			} else {
				Debug.Log ("Can't logIn");
			}
		});
	}
}
