/// <summary> Auto-generated from project's input settings
/// <see cref="Input"/> </summary>
public sealed class SRInput
{
    private const string _tsInternal = "1.2.1-Unity4";
    /// <summary>
    /// The private constructor stops the class from being instantiated, so axes are reached only
    /// through its static fields.
    /// </summary>
    private SRInput() { }

    /// <summary>
    /// Each field pairs a typed handle with the axis name as it is written in the input settings,
    /// and that string must match the setting exactly.
    /// </summary>
    public static readonly TypeSafe.InputAxis Horizontal = new TypeSafe.InputAxis("Horizontal");
    public static readonly TypeSafe.InputAxis Vertical = new TypeSafe.InputAxis("Vertical");
    public static readonly TypeSafe.InputAxis Fire1 = new TypeSafe.InputAxis("Fire1");
    public static readonly TypeSafe.InputAxis Fire2 = new TypeSafe.InputAxis("Fire2");
    public static readonly TypeSafe.InputAxis Fire3 = new TypeSafe.InputAxis("Fire3");
    public static readonly TypeSafe.InputAxis Jump = new TypeSafe.InputAxis("Jump");
    /// <summary>
    /// Field names turn spaces into underscores, as Mouse_X does for the setting "Mouse X", while
    /// the string keeps the space so it still matches the setting.
    /// </summary>
    public static readonly TypeSafe.InputAxis Mouse_X = new TypeSafe.InputAxis("Mouse X");
    public static readonly TypeSafe.InputAxis Mouse_Y = new TypeSafe.InputAxis("Mouse Y");
    public static readonly TypeSafe.InputAxis Mouse_ScrollWheel = new TypeSafe.InputAxis("Mouse ScrollWheel");
    public static readonly TypeSafe.InputAxis Submit = new TypeSafe.InputAxis("Submit");
    public static readonly TypeSafe.InputAxis Cancel = new TypeSafe.InputAxis("Cancel");
    public static readonly TypeSafe.InputAxis LeftVertical = new TypeSafe.InputAxis("LeftVertical");
    public static readonly TypeSafe.InputAxis LeftHorizontal = new TypeSafe.InputAxis("LeftHorizontal"); 
}
