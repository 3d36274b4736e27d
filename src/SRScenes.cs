/*
 * Fixed, read-only list of the build's scenes as Scene values with names and indices 0 to 3,
 * exposed through named properties and All.
 */
using System.Collections.Generic;
using TypeSafe;

public sealed class SRScenes
{
	private const string _tsInternal = "1.2.1-Unity4";

	/// <summary>
	/// Private constructor; the class is used only through its static members.
	/// </summary>
	private SRScenes() {}

	private static IList<Scene> __all = new System.Collections.ObjectModel.ReadOnlyCollection<Scene>(new Scene[] { new Scene("Cover",0),new Scene("Garage",1),new Scene("ingame",2),new Scene("Loading",3) });
	public static Scene Cover { get { return __all[0]; } }
	public static Scene Garage { get { return __all[1]; } }
	public static Scene ingame { get { return __all[2]; } }
	public static Scene Loading { get { return __all[3]; } }
	public static IList<Scene> All { get { return __all; } }

}
