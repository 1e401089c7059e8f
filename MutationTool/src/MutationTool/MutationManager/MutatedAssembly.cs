/*
 * Declares a MutatedObject for whole assemblies whose members all throw. The constructor raises
 * NotImplementedException, so no instance can be created, and ListFiles, ClearCounts and
 * SelfCopyToDirectory each raise a plain Exception.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MutationTool.MutationManager
{
    class MutatedAssembly: MutatedObject
    {

        #region private members
        private decimal generalLimit = 0;
        private bool generalLimitFlag = false;
        #endregion
        /// <summary>
        /// Because construction throws, inherited members such as ClearParsed, which calls
        /// ListFiles, can never run for this type.
        /// </summary>
        public MutatedAssembly(FileInfo fi)
        {
            throw new NotImplementedException("Mutated Assembly - constructor");
        }
        #region abstract methods overide
        public override void SelfCopyToDirectory(DirectoryInfo di, CopyMode cm)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override List<MutatedFile> ListFiles()
        {
            throw new Exception("The method or operation is not implemented.");

        }

        public override void ClearCounts()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion
    }
}
