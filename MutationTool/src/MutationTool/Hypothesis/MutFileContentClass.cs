/*
 * Serializable holder that pairs string-keyed test durations with, for each DiagnosticMutant, a
 * string-to-bool results map. The constructor swaps both pre-initialized dictionaries for the
 * caller's own instances, so later changes made through either side are visible to the other.
 */
using System;
using System.Collections.Generic;
using MutationTool.MutationManager;

namespace MutationTool.Hypothesis
{
    [Serializable]
    public class MutFileContentClass
    {
        public Dictionary<string, TimeSpan> testsDurationTimeSpanDictionary = new Dictionary<string, TimeSpan>();
        public Dictionary<DiagnosticMutant, Dictionary<string, bool>> totalDict = new Dictionary<DiagnosticMutant, Dictionary<string, bool>>();

        public MutFileContentClass(Dictionary<string, TimeSpan> testsDurations, Dictionary<DiagnosticMutant, Dictionary<string, bool>> mutantsTestResults)
        {
            testsDurationTimeSpanDictionary = testsDurations;
            totalDict = mutantsTestResults;
        }
    }
}
