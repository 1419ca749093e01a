// Stand-in for the script engine (CSLE): the type of a class declared in a script. Written from the
// game's callers (CSLE/CLCompiler.cs reads its Name and Namespace).
namespace CSLE
{
    public class SType
    {
        public string Name { get; private set; }
        public string Namespace { get; private set; }

        public override string ToString() { return Namespace == null ? Name : Namespace + "." + Name; }
    }
}
