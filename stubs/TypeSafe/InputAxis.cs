// Stand-in for TypeSafe's InputAxis (the TypeSafe code generator's runtime types); not that
// library. An input axis by the name the input settings give it, as SRInput lists them.
namespace TypeSafe
{
    public sealed class InputAxis
    {
        public InputAxis(string name)
        {
            this.name = name;
        }

        public string name { get; private set; }
    }
}
