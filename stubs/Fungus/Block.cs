// Stand-in for Fungus: a named list of commands held by a Flowchart.
namespace Fungus
{
    /// <summary>
    /// One block of a flowchart. Its commands hold no per-run state, so the list can be shared
    /// between a prefab's flowchart and its clones.
    /// </summary>
    public class Block
    {
        public string name;
        public Command[] commands;

        public Block(string name, Command[] commands)
        {
            this.name = name;
            this.commands = commands;
        }
    }
}
