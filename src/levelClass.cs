/*
 * Shared game definitions: enums for the scene kind and a position choice, an interface for
 * objects that can reset, and GPGSIds. GPGSIds holds the achievement id constants that
 * SocialController.Ids reads. The id strings are sent unchanged to the Play Games calls, so each
 * must match an achievement set up in the games service.
 */
using UnityEngine;

/// <summary>
/// The kinds of scene the game moves between.
/// </summary>
public enum EscapeScene {
    Menu, Game, End
}

public enum FeatherPos
{
    Left, Right, Center
}

/// <summary>
/// Implemented by objects that can restore their own state through Reset.
/// </summary>
public interface IResetable
{
    void Reset();
}

/// <summary>
/// Each constant feeds one field of SocialController.Ids, and the two are paired by name.
/// </summary>
public static class GPGSIds
{
	public const string achievement_nice_and_tidy = "ACHIEVEMENT_ID_NICE_AND_TIDY";
	public const string achievement_savior_of_doors = "ACHIEVEMENT_ID_SAVIOR_OF_DOORS";
	public const string achievement_addicted_to_assistant = "ACHIEVEMENT_ID_ADDICTED_TO_ASSISTANT";
	public const string achievement_puzzle_commander = "ACHIEVEMENT_ID_PUZZLE_COMMANDER";
	public const string achievement_master_of_puzzles = "ACHIEVEMENT_ID_MASTER_OF_PUZZLES";
	public const string achievement_weightlifter = "ACHIEVEMENT_ID_WEIGHTLIFTER";
	public const string achievement_serious_puzzler = "ACHIEVEMENT_ID_SERIOUS_PUZZLER";
	public const string achievement_lightsaber = "ACHIEVEMENT_ID_LIGHTSABER";
	public const string achievement_craftsman = "ACHIEVEMENT_ID_CRAFTSMAN";
	public const string achievement_grandmaster = "ACHIEVEMENT_ID_GRANDMASTER";
	public const string achievement_sharp_eye = "ACHIEVEMENT_ID_SHARP_EYE";
	public const string achievement_restaurator = "ACHIEVEMENT_ID_RESTAURATOR";
	public const string achievement_vincent_van_painter = "ACHIEVEMENT_ID_VINCENT_VAN_PAINTER";
	public const string achievement_lord_of_the_keys = "ACHIEVEMENT_ID_LORD_OF_THE_KEYS";
	public const string achievement_poseidon = "ACHIEVEMENT_ID_POSEIDON";
	public const string achievement_escape_ninja = "ACHIEVEMENT_ID_ESCAPE_NINJA";
	public const string achievement_alphabet = "ACHIEVEMENT_ID_ALPHABET";
	public const string achievement_escape_artist = "ACHIEVEMENT_ID_ESCAPE_ARTIST";
	public const string achievement_novice_puzzler = "ACHIEVEMENT_ID_NOVICE_PUZZLER";
}
