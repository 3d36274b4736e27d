// Stand-in for TypeSafe's Scene (the TypeSafe code generator's runtime types); not that library.
// A scene of the build list: its name and build index, as SRScenes lists them.
namespace TypeSafe
{
    public sealed class Scene
    {
        public Scene(string name, int index)
        {
            this.name = name;
            this.index = index;
        }

        public string name { get; private set; }

        public int index { get; private set; }
    }
}
