// Stand-in for the enums of the Curvy spline plugin (FluffyUnderware.Curvy); not that library.
namespace FluffyUnderware.Curvy
{
    // How a spline runs through its control points.
    public enum CurvyInterpolation { Linear, CatmullRom }

    // What happens to a distance beyond the spline's ends.
    public enum CurvyClamping { Clamp, Loop, PingPong }
}
