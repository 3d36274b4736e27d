/*
 * Gives the project's named layers as typed objects, each holding a name and a layer index, all
 * stored once in a read-only list. Each static property returns a fixed position in that list
 * rather than the layer index, so positions and indices drift apart once gaps appear: Water sits
 * at position 3 but is layer 4. All returns that same shared list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

/// <summary> Auto-generated from project's Layer settings
/// <see cref="LayerMask"/>
/// <see cref="TypeSafe.Layer"/> </summary>
public sealed class SRLayers
{
    private const string _tsInternal = "1.2.1-Unity4";

    private SRLayers() { }

    /// <summary>
    /// The order of this array sets the positions the properties below read, so inserting or
    /// reordering entries moves every later property onto the wrong layer.
    /// </summary>
    private static IList<TypeSafe.Layer> __all =
      new ReadOnlyCollection<TypeSafe.Layer>(new TypeSafe.Layer[]{
        new TypeSafe.Layer("Default",0),
        new TypeSafe.Layer("TransparentFX", 1),
        new TypeSafe.Layer("Ignore Raycast", 2),
        new TypeSafe.Layer("Water", 4),
        new TypeSafe.Layer("UI", 5),
        new TypeSafe.Layer("Vehicle", 8),
        new TypeSafe.Layer("Wheel", 9),
        new TypeSafe.Layer("Ground", 10),
        new TypeSafe.Layer("Shodow", 11),
        new TypeSafe.Layer("Item", 12),
        new TypeSafe.Layer("TrafficPoint",13),
        new TypeSafe.Layer("SmallItem",14),
        new TypeSafe.Layer("Build",15),
        new TypeSafe.Layer("Goods",16),
        new TypeSafe.Layer("CarCreatTrigger", 17),
        new TypeSafe.Layer("NpcCar", 18),
        new TypeSafe.Layer("ParkArea", 19),
        });

    /// <summary>
    /// The number here is a position in the list, which matches the layer number only up to
    /// Ignore_Raycast.
    /// </summary>
    public static TypeSafe.Layer Default { get { return __all[0]; } }
    public static TypeSafe.Layer TransparentFX { get { return __all[1]; } }
    public static TypeSafe.Layer Ignore_Raycast { get { return __all[2]; } }
    public static TypeSafe.Layer Water { get { return __all[3]; } }
    public static TypeSafe.Layer UI { get { return __all[4]; } }
    public static TypeSafe.Layer Vehicle { get { return __all[5]; } }
    public static TypeSafe.Layer Wheel { get { return __all[6]; } }
    public static TypeSafe.Layer Ground { get { return __all[7]; } }
    public static TypeSafe.Layer Shodow { get { return __all[8]; } }
    public static TypeSafe.Layer Item { get { return __all[9]; } }
    public static TypeSafe.Layer TrafficPoint { get { return __all[10]; } }
    public static TypeSafe.Layer SmallItem { get { return __all[11]; } }
    public static TypeSafe.Layer Build { get { return __all[12]; } }
    public static TypeSafe.Layer Goods { get { return __all[13]; } }
    public static TypeSafe.Layer CarCreatTrigger { get { return __all[14]; } }
    public static TypeSafe.Layer NpcCar { get { return __all[15]; } }
    public static TypeSafe.Layer ParkArea { get { return __all[16]; } }

    /// <summary>
    /// Returns the shared read-only wrapper itself, so callers can read layers but cannot add,
    /// remove or replace them.
    /// </summary>
    public static IList<TypeSafe.Layer> All { get { return __all; } }
}
