/*
 * Fixed, read-only list of the project's two sorting layers as SortingLayer values, exposed by
 * name and through All.
 */
using System.Collections.Generic;
using TypeSafe;

public sealed class SRSortingLayers
{
	private const string _tsInternal = "1.2.1-Unity4";

	private SRSortingLayers() {}

	private static IList<SortingLayer> __all = new System.Collections.ObjectModel.ReadOnlyCollection<SortingLayer>(new SortingLayer[] { new SortingLayer("Default",0),new SortingLayer("New Layer",637762035) });
	/// <summary>
	/// Each property returns an entry of __all by position, so the array order must match these
	/// getters.
	/// </summary>
	public static SortingLayer Default { get { return __all[0]; } }
	public static SortingLayer New_Layer { get { return __all[1]; } }
	public static IList<SortingLayer> All { get { return __all; } }

}
