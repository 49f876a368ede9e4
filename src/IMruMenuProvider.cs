/*
 * Where a MruStripMenu keeps its entries between runs of the program.
 */
using System.Collections.Generic;

namespace brireTor
{
    public interface IMruMenuProvider
    {
        /// <summary>
        /// Hands back the saved file names, oldest first.
        /// </summary>
        IList<string> Load(MruStripMenu menu);

        void Save(MruStripMenu menu);
    }
}
