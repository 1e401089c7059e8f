/*
 * Holds the mutants produced in one diagnostic run, together with the run's start and end times,
 * and writes them as a semicolon-separated report. saveToFile prints summary lines computed by the
 * counting and timing methods. It then writes the header from DiagnosticMutant.saveToFileHeader
 * and one row per mutant. Each figure is computed by walking the mutant list when it is written,
 * so it reflects the list at that moment.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MutationTool.MutationManager
{
    public class DiagnosticRun
    {
        /// <summary>
        /// Captured when the object is constructed, so the run's start is the construction time.
        /// </summary>
        DateTime timeBegin = DateTime.Now;

        public DateTime TimeBegin
        {
            get { return timeBegin; }
        }
        /// <summary>
        /// Stays at default(DateTime) until a caller sets it, and saveToFile prints whatever value
        /// it holds at that point.
        /// </summary>
        DateTime timeEnd;

        public DateTime TimeEnd
        {
          get {return timeEnd;}
          set { timeEnd = value;}
        }
        List<DiagnosticMutant> mutants = new List<DiagnosticMutant>();

        internal List<DiagnosticMutant> Mutants
        {
            get { return mutants; }
            set { mutants = value; }
        }
        bool isInterrupted = false;

        /// <summary>
        /// Flag that indicates if given Diagnostic Run has been interrupted.
        /// True means interrupted, false - not-interrupted.
        /// </summary>
        public bool IsInterrupted
        {
            get { return isInterrupted; }
            set { isInterrupted = value; }
        }


        public void saveToFile(StreamWriter sr)
        {
            // The leading newline puts a blank line before each run, so several runs written one
            // after another to the same stream stay apart.
            sr.WriteLine("\nRun");
            sr.WriteLine("Time begin:;{0}", TimeBegin);
            sr.WriteLine("Time end:;{0}", TimeEnd);
            sr.WriteLine("Mutants generated:;{0}", Mutants.Count);
            sr.WriteLine("Mutants alive:;{0}", getNumberOfAliveMutants());
            sr.WriteLine("Mutants dead:;{0}", getNumberOfDeadMutants());
            sr.WriteLine("Total code creation time:;{0}", getCodeCreationTime());
            sr.WriteLine("Total mutant creation time:;{0}", getMutantCreationTime());
            sr.WriteLine("Average time of code creation:;{0}", getAverageTimeOfCodeCreation());
            sr.WriteLine("Average time of mutant creation:;{0}", getAverageTimeOfMutantCreation());
            sr.WriteLine("\nMutants details");
            // The header has to come before the mutant rows so that the columns line up.
            DiagnosticMutant.saveToFileHeader(sr);
            foreach (DiagnosticMutant dm in Mutants)
            {
                dm.saveToFile(sr);
            }
        }

        /// <summary>
        /// Each mutant is counted either here or in getNumberOfDeadMutants, so the two counts
        /// always add up to Mutants.Count.
        /// </summary>
        public int getNumberOfAliveMutants()
        {
            int n = 0;
            foreach (DiagnosticMutant dm in mutants)
            {
                if(dm.IsAlive)
                  n++;
            }
            return n;
        }

        public int getNumberOfDeadMutants()
        {
            int n = 0;
            foreach (DiagnosticMutant dm in mutants)
            {
                if (!dm.IsAlive)
                  n++;
            }
            return n;
        }

        /// <summary>
        /// Averages only the mutants whose CodeCreationTime has a value, e.g. 2s, 4s and null
        /// average to 3s. Integer tick division truncates the result. With no timed mutants it
        /// returns TimeSpan.Zero instead of dividing by zero.
        /// </summary>
        public TimeSpan getAverageTimeOfCodeCreation()
        {
            int mutCounted=0;
            TimeSpan tsUsedTime = new TimeSpan();
            foreach (DiagnosticMutant dm in mutants)
            {
                if (!dm.CodeCreationTime.HasValue)
                    continue;
                else
                {
                    tsUsedTime=tsUsedTime.Add(dm.CodeCreationTime.Value);
                    mutCounted++;
                }
            }
            if (mutCounted == 0)
                return TimeSpan.Zero;
            return new TimeSpan(tsUsedTime.Ticks / mutCounted);
        }

        /// <summary>
        /// Uses the same averaging, skipping and zero rule as above, applied to MutantCreationTime.
        /// </summary>
        public TimeSpan getAverageTimeOfMutantCreation()
        {
            int mutCounted = 0;
            TimeSpan tsUsedTime = new TimeSpan();
            foreach (DiagnosticMutant dm in mutants)
            {
                if (!dm.MutantCreationTime.HasValue)
                    continue;
                else
                {
                    tsUsedTime = tsUsedTime.Add(dm.MutantCreationTime.Value);
                    mutCounted++;
                }
            }
            if (mutCounted == 0)
                return TimeSpan.Zero;
            return new TimeSpan(tsUsedTime.Ticks / mutCounted);
        }

        /// <summary>
        /// Sums code creation times and skips mutants without a value, so an empty list gives a
        /// zero TimeSpan.
        /// </summary>
        public TimeSpan getCodeCreationTime()
        {
            TimeSpan tsUsedTime = new TimeSpan();
            foreach (DiagnosticMutant dm in mutants)
            {
                if (!dm.CodeCreationTime.HasValue)
                    continue;
                else
                {
                    tsUsedTime = tsUsedTime.Add(dm.CodeCreationTime.Value);
                }
            }
            return tsUsedTime;
        }

        public TimeSpan getMutantCreationTime()
        {
            TimeSpan tsUsedTime = new TimeSpan();
            foreach (DiagnosticMutant dm in mutants)
            {
                if (!dm.MutantCreationTime.HasValue)
                    continue;
                else
                {
                    tsUsedTime = tsUsedTime.Add(dm.MutantCreationTime.Value);
                }
            }
            return tsUsedTime;
        }
    }
}
