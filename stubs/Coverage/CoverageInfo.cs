// Stand-in for the IDE's coverage-file reader (Microsoft.VisualStudio.Coverage.Analysis): the real
// .coverage format is the IDE's own, so here a .coverage file is DataSet XML holding the two tables
// of CoverageDS (see CoverageDS.cs), e.g.
//   <CoverageDS>
//     <SourceFileNames><SourceFileID>1</SourceFileID><SourceFileName>C:\src\Calc.cs</SourceFileName></SourceFileNames>
//     <Lines><LnStart>5</LnStart><ColStart>9</ColStart><LnEnd>5</LnEnd><ColEnd>30</ColEnd><Coverage>0</Coverage><SourceFileID>1</SourceFileID></Lines>
//   </CoverageDS>
namespace Microsoft.VisualStudio.Coverage.Analysis
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;

    public class CoverageInfo : IDisposable
    {
        private readonly string path;

        private CoverageInfo(string path)
        {
            this.path = path;
        }

        public static CoverageInfo CreateFromFile(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Coverage file not found.", path);
            }
            return new CoverageInfo(path);
        }

        /// <summary>
        /// Reads the file's rows into the tables; elements the tables do not hold are skipped.
        /// </summary>
        public CoverageDS BuildDataSet()
        {
            CoverageDS dataSet = new CoverageDS();
            dataSet.ReadXml(path, XmlReadMode.IgnoreSchema);
            return dataSet;
        }

        /// <summary>
        /// Empty: the stand-in's files hold only the line tables, no per-module coverage buffers.
        /// </summary>
        public IEnumerable<ICoverageModule> Modules
        {
            get { return new ICoverageModule[0]; }
        }

        public static CoverageStatistics GetMethodStatistics(byte[] buffer, IList<BlockLineRange> lines)
        {
            throw new NotSupportedException("The stand-in's coverage files carry no coverage buffers.");
        }

        public void Dispose()
        {
        }
    }
}
