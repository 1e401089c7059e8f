/*
 * Loads a Visual Studio coverage file and gives each file of a mutated solution the line ranges
 * the coverage dataset lists for it. Each solution file is matched to the dataset's source file
 * whose lowercased name gives the longest commonPart string with the file's lowercased path. That
 * source file's line rows are then sorted by their column 4 value into a covered list and a
 * not-covered list. After that, the symbols of every coverage module are walked method by method.
 * Any exception is logged and the method returns false; otherwise it returns true.
 */
using System;
using System.Collections.Generic;
using MutationTool.MutationManager;
using Microsoft.VisualStudio.Coverage.Analysis;
using System.Data;

namespace MutationTool.MutationManager.CovarageToolsWrapper
{
    class VSCoverageFileParser:CoverageFileParser
    {
        public override bool parseFile(string value, MutatedSolution ms)
        {
            try
            {
                CoverageInfo ci = CoverageInfo.CreateFromFile(value);

                List<BlockLineRange> blockLines = new List<BlockLineRange>();
                using (CoverageInfo info = CoverageInfo.CreateFromFile((value))) 
                {
                    CoverageDS dataset = ci.BuildDataSet();

                    List<MutatedFile> files = ms.ListFiles();
                    foreach (MutatedFile file in files)
                    {
                        List<Coverage> cov = new List<Coverage>();
                        List<Coverage> notCov = new List<Coverage>();
                        List<Coverage> coverageNotTested = new List<Coverage>();
                        int index = -1;
                        int LCPLength = 0;
                        // Keeps the source-file row with the longest common part. The comparison
                        // is strict, so among equal lengths the first row read wins, and a common
                        // part of length 0 never matches.
                        foreach(DataRow dRow in dataset.SourceFileNames.Rows)
                        {
                                string sourceFileName = dRow[1].ToString().ToLower();
                                string actFile=commonPart(sourceFileName,file.Path.ToLower());
                                if(actFile.Length>LCPLength)
                                {
                                    LCPLength=actFile.Length;
                                    index=Convert.ToInt32(dRow[0]);
                                }
                        }
                        // No row shared any text with this path, so the file is flagged as having
                        // no coverage and keeps the coverage lists it had before.
                        if(index==-1)
                        {
                            file.HasCoverageFile=false;
                            continue;
                        }
                        foreach (DataRow dRow in dataset.Lines)
                        {
                            // Column 5 of a line row holds the source-file id, which is compared
                            // with the id taken from column 0 of the source-file table.
                            if (Convert.ToInt32(dRow[5]) != index)
                                continue;
                            if (Convert.ToInt32(dRow[4]) == 0 || Convert.ToInt32(dRow[4]) == 1)
                            {
                                // The range starts at column 0 and its length is column 2 minus
                                // column 0, e.g. values 10 and 14 give Coverage(10, 4).
                                Coverage c = new Coverage(Convert.ToInt32(dRow[0]), Convert.ToInt32(dRow[2]) - Convert.ToInt32(dRow[0]));
                                cov.Add(c);
                            }
                            else if (Convert.ToInt32(dRow[4]) == 2)
                            {
                                Coverage c = new Coverage(Convert.ToInt32(dRow[0]), Convert.ToInt32(dRow[2]) - Convert.ToInt32(dRow[0]));
                                notCov.Add(c);
                            }
                        }
                        // Both flags are set to true even when one or both lists end up empty.
                        file.LineCoverage = cov;
                        file.LineNotCoverage = notCov;
                        file.HasCoverageFile=true;
                        file.HasNotCoverageFile=true;
                    }

                    foreach (ICoverageModule module in info.Modules)
                    {
                        byte[] buffer = module.GetCoverageBuffer(null);
                        ISymbolReader reader = module.Symbols.CreateReader();
                        try
                        {
                            // Cleared for each module so that ranges left from the previous
                            // module's methods do not carry over.
                            blockLines.Clear();
                            uint token;
                            string name, undecoratedName, namespaceName, className;
                            while (reader.GetNextMethod(out token, out name, out undecoratedName, out className, out namespaceName, blockLines))
                            {
                                CoverageStatistics stats = CoverageInfo.GetMethodStatistics(buffer, blockLines);
                            }
                        }
                        finally
                        {
                            // Runs in finally so the symbol reader is released even if method
                            // enumeration throws.
                            if (reader != null)
                                reader.Dispose();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Utilities.LogException(e);
                return false;
            }
            return true;
        }
    }
}
