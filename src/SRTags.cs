/*
 * String constants for each project tag, plus All, a read-only list of the same sixteen names in
 * the same order, so code can compare or iterate tags without literal strings.
 */
using System.Collections.Generic;

public sealed class SRTags
{
	private const string _tsInternal = "1.2.1-Unity4";
	public const string Untagged = "Untagged";
	public const string Respawn = "Respawn";
	public const string Finish = "Finish";
	public const string EditorOnly = "EditorOnly";
	public const string MainCamera = "MainCamera";
	public const string Player = "Player";
	public const string GameController = "GameController";
	public const string RoadPoint = "RoadPoint";
	/// <summary>
	/// The tag name contains a space, which the identifier replaces with an underscore.
	/// </summary>
	public const string Car_Collider = "Car Collider";
	public const string MissionPoint = "MissionPoint";
	public const string FinalPoint = "FinalPoint";
	public const string AnimTag = "AnimTag";
	public const string CarBody = "CarBody";
	public const string dirt = "dirt";
	public const string FxTemporaire = "FxTemporaire";
	public const string Fire = "Fire";

	private SRTags() {}

	/// <summary>
	/// Repeats the literals rather than the constants, so any tag change must be made in both
	/// places.
	/// </summary>
	private static IList<string> __all = new System.Collections.ObjectModel.ReadOnlyCollection<string>(new string[] { "Untagged","Respawn","Finish","EditorOnly","MainCamera","Player","GameController","RoadPoint","Car Collider","MissionPoint","FinalPoint","AnimTag","CarBody","dirt","FxTemporaire","Fire" });
	public static IList<string> All { get { return __all; } }

}
