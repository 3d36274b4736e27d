// Stand-in for TypeSafe's SortingLayer (the TypeSafe code generator's runtime types); not that
// library. A named sorting layer and its id, as SRSortingLayers lists them.
namespace TypeSafe
{
    public sealed class SortingLayer
    {
        public SortingLayer(string name, int id)
        {
            this.name = name;
            this.id = id;
        }

        public string name { get; private set; }

        public int id { get; private set; }
    }
}
