/*
 * Immutable record pairing a block type name with its Type and a flag marking it as a plugin type.
 */
using System;

namespace DASY.Blocks
{
    public class BlockType
    {
        public BlockType(string name, Type type, bool isPlugin)
        {
            Name = name;
            Type = type;
            IsPlugin = isPlugin;
        }

        public bool IsPlugin { get; private set; }

        public string Name { get; private set; }

        public Type Type { get; private set; }
    }
}
