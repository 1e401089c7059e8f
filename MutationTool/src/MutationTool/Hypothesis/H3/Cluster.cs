/*
 * Groups diagnostic mutants into one cluster, each mutant mapped to its dictionary of test name to
 * boolean result. A cluster starts with a single mutant and grows as other clusters are merged
 * into it. Callers take the first entry as the representative, and ToString and getInfoString turn
 * the members into report text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MutationTool.MutationManager;

namespace MutationTool.Hypothesis.H3
{
    public class Cluster
    {
        Dictionary<DiagnosticMutant, Dictionary<string, bool>> clusterElements = new Dictionary<DiagnosticMutant, Dictionary<string, bool>>();
        /// <summary>
        /// Starts at 0 and only mergeWith increments it, once per merged entry, so the mutant added
        /// by the constructor is not counted here.
        /// </summary>
        int mutantsCount = 0;
        int distanceFromOryginal = int.MaxValue;

        public int DistanceFromOryginal
        {
            get { return distanceFromOryginal; }
            set { distanceFromOryginal = value; }
        }

        public int MutantsCount
        {
            get { return mutantsCount; }
            set { mutantsCount = value; }
        }

        public Dictionary<DiagnosticMutant, Dictionary<string, bool>> ClusterElements
        {
            get { return clusterElements; }
            set { clusterElements = value; }
        }

        public Cluster(DiagnosticMutant dm, Dictionary<string, bool> testsList)
        {
            clusterElements.Add(dm, testsList);
        }

        /// <summary>
        /// Copies every entry of the other cluster into this one. Dictionary.Add throws
        /// ArgumentException if a mutant is already present, and the entries copied before that
        /// point stay in place.
        /// </summary>
        internal void mergeWith(Cluster cluster)
        {
            foreach (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> element in cluster.clusterElements)
            {
                clusterElements.Add(element.Key, element.Value);
                mutantsCount++;
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> element in clusterElements)
            {
                sb.Append(element.Key.ToString() + "_");
            }
            // Drops the trailing "_" appended after the last key, e.g. "m1_m2_" becomes "m1_m2".
            return sb.ToString().Remove(sb.ToString().Length - 1);
        }

        public KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> getClusterRepresentant()
        {
            // Returns whichever pair the dictionary enumerates first, and throws if
            // ClusterElements was replaced with an empty dictionary.
            return ClusterElements.First();
        }

        /// <summary>
        /// Counts members per mutant Name and writes each count followed by its name, e.g. names A,
        /// A, B give "2A;1B;".
        /// </summary>
        internal string getInfoString()
        {
            Dictionary<string, int> counts = new Dictionary<string, int>();
            foreach (DiagnosticMutant dm in clusterElements.Keys)
            {
                if (!counts.ContainsKey(dm.Name))
                {
                    counts.Add(dm.Name, 0);
                }
                counts[dm.Name]++;
            }
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, int> entry in counts)
            {
                sb.Append(entry.Value + entry.Key + ";");
            }
            return sb.ToString();
        }
    }
}
