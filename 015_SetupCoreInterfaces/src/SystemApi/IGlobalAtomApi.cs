namespace SetupCore.Interfaces.SystemApi
{
    /// <summary>
    /// Exposes all the functionality needed to manipulate atoms.
    /// </summary>
    public interface IGlobalAtomApi
    {
        void DeleteAtom(string name);

        /// <summary>
        /// Lookup ignores case, since atom table strings that differ only in case are one atom.
        /// </summary>
        GlobalAtom FindAtom(string name);

        GlobalAtom SetAtom(string name);
    }
}
