/*
 * Reads an NCover XML coverage report and attaches covered and uncovered line ranges to each file
 * of a mutated solution. It first maps document ids to their urls, each trimmed to start at the
 * solution name. It then gathers visited and unvisited line numbers for each document from its
 * sequence points. Finally it matches every MutatedFile to a document by path suffix and
 * compresses the line sets into Coverage runs. Any exception is logged and makes the result false,
 * while files updated before it keep their new values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace MutationTool.MutationManager.CovarageToolsWrapper
{
    class NCoverCoverageFileParser : CoverageFileParser
    {
        public NCoverCoverageFileParser()
            : base()
        {
        }

        public override Boolean parseFile(String filename, MutatedSolution ms)
        {
            try
            {
                Dictionary<Int32, String> Documents = new Dictionary<Int32, String>();
                Dictionary<Int32, HashSet<Int32>> CoveredFiles = new Dictionary<Int32, HashSet<Int32>>();
                Dictionary<Int32, HashSet<Int32>> NotCoveredFiles = new Dictionary<Int32, HashSet<Int32>>();

                XmlDocument xd = new XmlDocument();
                // With a null resolver, loading does not fetch external DTDs or entities
                // referenced by the report.
                xd.XmlResolver = null;
                xd.Load(filename);

                String cleanedMutatedName = ms.Name;

                // The ".sln" extension is cut so the bare solution name can be searched for inside
                // the document urls.
                if (cleanedMutatedName.EndsWith(".sln"))
                {
                    cleanedMutatedName = cleanedMutatedName.Remove(cleanedMutatedName.Length - 4);
                }

                XmlNodeList xn = xd.SelectNodes("//documents/doc");
                foreach (XmlNode node in xn)
                {
                    Int32 nodeId = Convert.ToInt32(node.Attributes["id"].Value);
                    String nodeUrl = node.Attributes["url"].Value;
                    // Urls without the solution name are skipped, so no sequence points are read
                    // for them; a url that contains the name keeps only the part from its first
                    // occurrence onward.
                    Int32 pathStartIndex = nodeUrl.IndexOf(cleanedMutatedName);
                    if (pathStartIndex == -1)
                    {
                        continue;
                    }
                    nodeUrl = nodeUrl.Remove(0, pathStartIndex);
                    // A repeated document id makes Add throw, and the catch turns that into a
                    // false result.
                    Documents.Add(nodeId, nodeUrl);
                    CoveredFiles.Add(nodeId, new HashSet<Int32>());
                    NotCoveredFiles.Add(nodeId, new HashSet<Int32>());
                }

                foreach (Int32 nodeId in Documents.Keys)
                {
                    xn = xd.SelectNodes("//seqpnt[@doc='" + nodeId.ToString() + "']");
                    foreach (XmlNode node in xn)
                    {
                        Int32 lineNo = Convert.ToInt32(node.Attributes["l"].Value);
                        if (lineNo != 0)
                        {
                            if (Convert.ToInt32(node.Attributes["vc"].Value) != 0)
                            {
                                CoveredFiles[nodeId].Add(lineNo);
                            }
                            else
                            {
                                NotCoveredFiles[nodeId].Add(lineNo);
                            }
                        }
                    }
                }

                List<MutatedFile> files = ms.ListFiles();
                foreach (MutatedFile file in files)
                {
                    Int32 id = -1;
                    List<Coverage> listOfCovered = new List<Coverage>();
                    List<Coverage> listOfNotCovered = new List<Coverage>();
                    foreach (Int32 nodeId in Documents.Keys)
                    {
                        String properPath = file.file.ToString();
                        // The file path loses its OriginalDirectory prefix and the rest is
                        // compared to url endings; directory "C:\src" and file "C:\src\Proj\A.cs"
                        // give "\Proj\A.cs", which matches a url ending that way, and the first
                        // matching document wins.
                        properPath = properPath.Remove(0, ms.OriginalDirectory.Length);
                        if (Documents[nodeId].EndsWith(properPath))
                        {
                            id = nodeId;
                            break;
                        }
                    }
                    if (id == -1)
                    {
                        // Unmatched files keep whatever LineCoverage values they already had.
                        file.HasCoverageFile = false;
                    }
                    else
                    {
                        HashSet<Int32> covHS = CoveredFiles[id];
                        HashSet<Int32> notCovHS = NotCoveredFiles[id];
                        generateCovListFromCovHS(covHS, out listOfCovered);
                        generateCovListFromCovHS(notCovHS, out listOfNotCovered);

                        file.LineCoverage = listOfCovered;
                        file.LineNotCoverage = listOfNotCovered;
                        file.HasCoverageFile = true;
                        file.HasNotCoverageFile = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Turns a set of line numbers into runs, where each Coverage holds the first line and the
        /// count of lines after it: {3,4,5,9} sorts and gives Coverage(3,2) and then Coverage(9,0).
        /// </summary>
        private void generateCovListFromCovHS(HashSet<Int32> covHs, out List<Coverage> covList)
        {
            covList = new List<Coverage>();
            Int32 prevVal = 0;
            Int32 beginning = -1;
            Int32 covSegmentSize = 0;

            List<Int32> sortedArr = covHs.ToList<Int32>();
            IOrderedEnumerable<Int32> sortedByNumber = sortedArr.OrderBy(x => x);
            foreach (Int32 line in sortedByNumber)
            {
                if (beginning == -1)
                {
                    beginning = line;
                    prevVal = line;
                }
                else if (prevVal + 1 == line)
                {
                    covSegmentSize++;
                    prevVal = line;
                }
                else
                {
                    Coverage cov = new Coverage(beginning, covSegmentSize);
                    covList.Add(cov);
                    covSegmentSize = 0;
                    prevVal = line;
                    beginning = line;
                }
            }
            // Both branches add the final run; an empty set adds a single Coverage(-1, 0).
            if (covSegmentSize > 0)
            {
                Coverage cov = new Coverage(beginning, covSegmentSize);
                covList.Add(cov);
            }
            else
            {
                Coverage cov = new Coverage(beginning, 0);
                covList.Add(cov);
            }
        }
    }
}
