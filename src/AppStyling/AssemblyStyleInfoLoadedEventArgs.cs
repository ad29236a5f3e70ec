/*
 * Event data holding an array of AssemblyStyleInfo; a null array given to the constructor is
 * stored as an empty array, so GetAssemblyStyleInfos never returns null.
 */
using System;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.AppStyling
{
    internal class AssemblyStyleInfoLoadedEventArgs : EventArgs
    {
        private AssemblyStyleInfo[] assemblyStyleInfos;

        public AssemblyStyleInfoLoadedEventArgs(AssemblyStyleInfo[] assemblyStyleInfos)
        {
            if (assemblyStyleInfos != null)
                this.assemblyStyleInfos = assemblyStyleInfos;
            else
                this.assemblyStyleInfos = new AssemblyStyleInfo[0];
        }

        public AssemblyStyleInfo[] GetAssemblyStyleInfos()
        {
            // Each call returns a new shallow copy, so a caller can reorder or overwrite its array
            // without touching the stored one, though the AssemblyStyleInfo objects are shared.
            AssemblyStyleInfo[] clone = new AssemblyStyleInfo[this.assemblyStyleInfos.Length];
            Array.Copy(this.assemblyStyleInfos, clone, this.assemblyStyleInfos.Length);

            return clone;
        }
    }
}
