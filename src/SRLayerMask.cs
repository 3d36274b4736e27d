/// <summary>
/// Bit masks for each named layer: a layer's mask is one shifted left by its index, so Vehicle on
/// layer 8 is 256, and masks combine with | into filters. All sets every bit except the sign bit,
/// which leaves out layer 31, and None matches nothing.
/// </summary>
public sealed class SRLayerMask
{
    private const string _tsInternal = "1.2.1-Unity4";

    public const int All = int.MaxValue;
    public const int None = 0;
    public const int Default = 1 << 0;
    public const int TransparentFX = 1 << 1;
    public const int Ignore_Raycast = 1 << 2;
    public const int Water = 1 << 4;
    public const int UI = 1 << 5;
    public const int Vehicle = 1 << 8;
    public const int Wheel = 1 << 9;
    public const int Ground = 1 << 10;
    public const int Shodow= 1 << 11;
    public const int Item = 1 << 12;
    public const int TrafficPoint = 1 << 13;
    public const int SmallItem = 1 << 14;
    public const int Build = 1 << 15;
    public const int Goods = 1 << 16;
    public const int CarCreatTrigger = 1 << 17;
    public const int NpcCar = 1 << 18;
    public const int ParkArea = 1 << 19;
    private SRLayerMask() { }
}
