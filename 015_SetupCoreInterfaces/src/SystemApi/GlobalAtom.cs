namespace SetupCore.Interfaces.SystemApi
{
    /// <summary>
    /// Describes a global atom associated with a string
    /// </summary>
    public class GlobalAtom
    {
        /// <summary>
        /// Both values are stored exactly as passed and cannot change afterwards; the constructor
        /// does not check the id against the reserved range or the name for null.
        /// </summary>
        public GlobalAtom(ushort atomId, string name)
        {
            this.Id = atomId;
            // Compare this name ignoring case, because the atom table treats case variants as one
            // atom.
            this.Name = name;
        }

        /// <summary>
        /// Id of a global atom.
        /// It is a value of atom table index of the specified string. This function does not modify the case of the characters in the string.
        /// Atom values are limited to 16-bit values, and values in the range from 0xC000 through 0xFFFF cannot be used as atoms.
        /// This range is reserved for use by the system.
        /// </summary>
        public ushort Id { get; }

        /// <summary>
        /// Name of atom.
        /// A pointer to a null-terminated character string to be added to the global atom table.
        /// The terminating null character is not included in the string length.
        /// 
        /// Strings that differ only in case are considered identical.
        /// The case of the first string of this name added to the table is preserved and is returned by the GlobalGetAtomName function.
        /// </summary>
        public string Name { get; }
    }
}
