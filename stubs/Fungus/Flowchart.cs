// Stand-in for Fungus: Flowchart, named blocks of commands run one after another as coroutines.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Fungus
{
    public class Flowchart : MonoBehaviour
    {
        // Shared with clones made by Instantiate; the commands hold no per-run state.
        [SerializeField]
        protected List<Block> blocks;

        // Per-run state, not copied to clones.
        Dictionary<string, bool> booleanVariables;
        List<string> runningBlocks;

        /// <summary>
        /// Adds a block, or replaces the block of the same name.
        /// </summary>
        public void AddBlock(string name, params Command[] commands)
        {
            if (blocks == null)
            {
                blocks = new List<Block>();
            }
            blocks.RemoveAll(b => b.name == name);
            blocks.Add(new Block(name, commands));
        }

        public bool HasBlock(string name)
        {
            return FindBlock(name) != null;
        }

        /// <summary>
        /// Starts the block as a coroutine on this flowchart. Returns false when there is no such
        /// block or it is still running.
        /// </summary>
        public bool ExecuteBlock(string name)
        {
            Block block = FindBlock(name);
            if (block == null)
            {
                Host.Log("block " + name + " not found");
                return false;
            }
            if (runningBlocks == null)
            {
                runningBlocks = new List<string>();
            }
            if (runningBlocks.Contains(name))
            {
                Host.Log("block " + name + " already running");
                return false;
            }
            runningBlocks.Add(name);
            Host.Log("block " + name);
            StartCoroutine(RunBlock(block));
            return true;
        }

        public void SetBooleanVariable(string key, bool value)
        {
            if (booleanVariables == null)
            {
                booleanVariables = new Dictionary<string, bool>();
            }
            booleanVariables[key] = value;
        }

        public bool GetBooleanVariable(string key)
        {
            bool value;
            return booleanVariables != null && booleanVariables.TryGetValue(key, out value) && value;
        }

        Block FindBlock(string name)
        {
            if (blocks == null)
            {
                return null;
            }
            return blocks.Find(b => b.name == name);
        }

        IEnumerator RunBlock(Block block)
        {
            if (block.commands != null)
            {
                foreach (Command command in block.commands)
                {
                    yield return command.Execute(this);
                }
            }
            runningBlocks.Remove(block.name);
        }

        void OnDisable()
        {
            // Coroutines stop with the object, so no block is running any more.
            if (runningBlocks != null)
            {
                runningBlocks.Clear();
            }
        }
    }
}
