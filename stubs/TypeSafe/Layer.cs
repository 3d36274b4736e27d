// Stand-in for TypeSafe's Layer (the TypeSafe code generator's runtime types); not that library.
// A named layer and its layer index, as SRLayers lists them.
namespace TypeSafe
{
    public sealed class Layer
    {
        public Layer(string name, int index)
        {
            this.name = name;
            this.index = index;
        }

        public string name { get; private set; }

        public int index { get; private set; }
    }
}
