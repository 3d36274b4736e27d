// Stand-in for VirtualAxis (the CN Controls on-screen input plugin); not that library. A named
// axis whose Value an on-screen control writes and CnInputManager.GetAxis reads.
namespace CnControls
{
    public class VirtualAxis
    {
        public VirtualAxis(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public float Value { get; set; }
    }
}
