/*
 * Computes mutation-testing statistics for each mutant operator from a DataWrapper whose totalDict
 * maps each DiagnosticMutant to its test results, keyed by test name with a boolean outcome.
 * calculate walks totalDict once and fills the per-operator dictionaries below, so it must run
 * before getOverviewBindinglist or getDetailsBindinglist, which only read them. Both of those wrap
 * their rows in a BindingSource for display and skip any operator name whose length is not three.
 * calculateTime builds its creation-time rows straight from totalDict and also keeps the result in
 * timeRes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MutationTool;
using MutationTool.MutationManager;

namespace TestingDataViewer
{
	public class Stats
	{
		DataWrapper dw;
		/// <summary>
		/// Holds the last result of calculateTime, a lazily evaluated sequence of anonymous rows,
		/// so enumerating it re-reads totalDict.
		/// </summary>
		public object timeRes;
		Dictionary<string, int> killedMutsCountDict = new Dictionary<string, int>();
		Dictionary<string, int> killedUncovMutsCountDict = new Dictionary<string, int>();
		Dictionary<string, int> killedValidCoveredMutsCountDict = new Dictionary<string, int>();
		Dictionary<string, int> killedValidUncoveredMutsCountDict = new Dictionary<string, int>();
		Dictionary<string, int> equivValidMutsCountDict = new Dictionary<string, int>();
		Dictionary<string, int> equivInvalidMutsCountDict = new Dictionary<string, int>();
		/// <summary>
		/// Keyed by operator name; the list holds every mutant number seen, so its Count is the
		/// operator's total mutant count.
		/// </summary>
		Dictionary<string, List<int>> allMutsCountDict = new Dictionary<string, List<int>>();
		Dictionary<string, List<int>> missingMutsDict = new Dictionary<string, List<int>>();
		Dictionary<string, int> invalidMutsDict = new Dictionary<string, int>();
		Dictionary<string, int> coveredMutsDict = new Dictionary<string, int>();
		Dictionary<string, int> coveredValidNonEqMutsDict = new Dictionary<string, int>();
		/// <summary>
		/// Every mutant per operator; killedMutantsDM holds the subset whose results differ from
		/// the reference run, and the details view filters both.
		/// </summary>
		Dictionary<string, List<DiagnosticMutant>> allMutsDM = new Dictionary<string, List<DiagnosticMutant>>();
		Dictionary<string, List<DiagnosticMutant>> killedMutantsDM = new Dictionary<string, List<DiagnosticMutant>>();

		public bool OnlyNonEquivalent = false;

		Dictionary<string, TimeSpan> operatorsMutantsCreationWithCompilationAvgTime = new Dictionary<string, TimeSpan>();
		Dictionary<string, TimeSpan> operatorsMutantsCreationAvgTime = new Dictionary<string, TimeSpan>();

		internal void calculate(DataWrapper dataWrapper)
		{
			dw = dataWrapper;
			// Every count is reset here, so a repeated call on the same instance starts afresh.
			allMutsCountDict = new Dictionary<string, List<int>>();
			missingMutsDict = new Dictionary<string, List<int>>();
			killedMutsCountDict = new Dictionary<string, int>();
			allMutsDM = new Dictionary<string, List<DiagnosticMutant>>();
			killedMutantsDM = new Dictionary<string, List<DiagnosticMutant>>();
			equivValidMutsCountDict = new Dictionary<string, int>();
			invalidMutsDict = new Dictionary<string, int>();
			coveredMutsDict = new Dictionary<string, int>();
			coveredValidNonEqMutsDict = new Dictionary<string, int>();
			killedUncovMutsCountDict = new Dictionary<string, int>();
			killedValidCoveredMutsCountDict = new Dictionary<string, int>();
			killedValidUncoveredMutsCountDict = new Dictionary<string, int>();

			Dictionary<string, bool> modelRes = new Dictionary<string, bool>();
			int counterTmp = 0;
			// The first entry enumerated is taken as the reference results that every later entry
			// is compared against, so it is never counted as a mutant. Later entries with a null
			// Name are skipped.
			foreach (var itemTotal in dw.totalDict)
			{
				if (counterTmp == 0)
				{
					modelRes = itemTotal.Value;
				}
				else if (itemTotal.Key.Name != null)
				{
					processMut(modelRes, itemTotal);
				}
				counterTmp++;
			}
		}

		private void findMissingMuts()
		{
			foreach (KeyValuePair<string, List<int>> item in allMutsCountDict)
			{
				var sortedMuts = item.Value.OrderBy(k => k).ToList();
				if (sortedMuts.Count > 1)
				{
					int j = 0;
					int i = 1;
					for (; j < sortedMuts.Count; j++, i++)
					{
						if (sortedMuts[j] != i)
						{
							j--;
							missingMutsDict[item.Key].Add(i);
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds one mutant to every per-operator tally. Each dictionary gets its key first, so the
		/// increments here and the lookups in the binding-list methods never hit a missing key.
		/// </summary>
		private void processMut(Dictionary<string, bool> modelRes, KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> itemTotal)
		{
			string disMutType = itemTotal.Key.Name;
			int disMutNo = itemTotal.Key.Number;
			if (!allMutsCountDict.ContainsKey(disMutType)) allMutsCountDict.Add(disMutType, new List<int>());
			if (!killedMutsCountDict.ContainsKey(disMutType)) killedMutsCountDict.Add(disMutType, 0);
			if (!missingMutsDict.ContainsKey(disMutType)) missingMutsDict.Add(disMutType, new List<int>());
			if (!invalidMutsDict.ContainsKey(disMutType)) invalidMutsDict.Add(disMutType, 0);
			if (!coveredMutsDict.ContainsKey(disMutType)) coveredMutsDict.Add(disMutType, 0);
			if (!coveredValidNonEqMutsDict.ContainsKey(disMutType)) coveredValidNonEqMutsDict.Add(disMutType, 0);
			if (!equivValidMutsCountDict.ContainsKey(disMutType)) equivValidMutsCountDict.Add(disMutType, 0);
			if (!killedUncovMutsCountDict.ContainsKey(disMutType)) killedUncovMutsCountDict.Add(disMutType, 0);
			if (!killedValidCoveredMutsCountDict.ContainsKey(disMutType)) killedValidCoveredMutsCountDict.Add(disMutType, 0);
			if (!killedValidUncoveredMutsCountDict.ContainsKey(disMutType)) killedValidUncoveredMutsCountDict.Add(disMutType, 0);
			if (!allMutsDM.ContainsKey(disMutType)) allMutsDM.Add(disMutType, new List<DiagnosticMutant>());
			if (!killedMutantsDM.ContainsKey(disMutType)) killedMutantsDM.Add(disMutType, new List<DiagnosticMutant>());

			allMutsCountDict[disMutType].Add(disMutNo);
			allMutsDM[disMutType].Add(itemTotal.Key);
			// A mutant counts as killed whenever any of its test outcomes differs from the
			// reference, whatever its validity, coverage or equivalence.
			if (canBeKilled(modelRes, itemTotal.Value))
			{
				killedMutantsDM[disMutType].Add(itemTotal.Key);

				killedMutsCountDict[disMutType] = killedMutsCountDict[disMutType] + 1;
				// IsAlive marks a valid mutant; killed valid non-equivalent mutants are split by
				// coverage for the overview columns.
				if (itemTotal.Key.IsAlive && !itemTotal.Key.IsEquivalent)
				{
					if (itemTotal.Key.IsCovered)
					{
						killedValidCoveredMutsCountDict[disMutType] = killedValidCoveredMutsCountDict[disMutType] + 1;
					}
					else
					{
						killedValidUncoveredMutsCountDict[disMutType] = killedValidUncoveredMutsCountDict[disMutType] + 1;
					}
				}
			}
			if (itemTotal.Key.IsCovered)
			{
				coveredMutsDict[disMutType] = coveredMutsDict[disMutType] + 1;
			}
			if (!itemTotal.Key.IsEquivalent && itemTotal.Key.IsCovered && itemTotal.Key.IsAlive)
			{
				coveredValidNonEqMutsDict[disMutType] = coveredValidNonEqMutsDict[disMutType] + 1;
			}
			// A mutant that is not alive counts as invalid. Only alive equivalent mutants go into
			// equivValidMutsCountDict, so the overview never subtracts one mutant twice.
			if (!itemTotal.Key.IsAlive)
			{
				invalidMutsDict[disMutType] = invalidMutsDict[disMutType] + 1;
			}
			if (itemTotal.Key.IsEquivalent && itemTotal.Key.IsAlive)
			{
				equivValidMutsCountDict[disMutType] = equivValidMutsCountDict[disMutType] + 1;
			}
		}

		/// <summary>
		/// Returns true on the first test whose outcome differs from the reference. If a test name
		/// is missing from the reference results, the lookup throws and the catch also reports the
		/// mutant as killed. An empty mutRes returns false.
		/// </summary>
		private bool canBeKilled(Dictionary<string, bool> modelRes, Dictionary<string, bool> mutRes)
		{
			try
			{
				foreach (KeyValuePair<string, bool> itemMut in mutRes)
				{
					if (itemMut.Value != modelRes[itemMut.Key]) return true;
				}
			}
			catch
			{
				return true;
			}
			return false;
		}

		internal object getOverviewBindinglist()
		{
			BindingSource bindingListOverview = new BindingSource();
			List<object> source = new List<object>();
			foreach (string group in this.allMutsCountDict.Keys)
			{
				if (group.Length != 3)
				{
					continue;
				}
				// The base counts only valid, non-equivalent mutants. For example, 10 mutants with
				// 2 invalid and 1 valid equivalent give allCount 7; with 5 of them covered,
				// notCoveredCount is 2.
				int allCount = this.allMutsCountDict[group].Count - this.invalidMutsDict[group] - this.equivValidMutsCountDict[group];
				int coveredCount = this.coveredValidNonEqMutsDict[group];
				int notCoveredCount = allCount - coveredCount;
				// These killed counts only include valid non-equivalent mutants, as allCount does.
				int killedCoveredCount = this.killedValidCoveredMutsCountDict[group];
				int killedNotCoveredCount = killedValidUncoveredMutsCountDict[group];
				int killedTotalCount = killedCoveredCount + killedNotCoveredCount;
				// Continuing the example, 4 killed covered plus 1 killed uncovered give a score of
				// 5/7, about 0.714. The zero check leaves 0 for an operator with no countable
				// mutants instead of dividing by zero.
				double mutationScore = 0;
				if (allCount > 0)
				{
					mutationScore = (double)killedTotalCount / allCount;
				}
				// Mutation coverage divides only over covered mutants, so in the example it is 4/5
				// = 0.8.
				double mutationCoverage = 0;
				if (coveredCount > 0)
				{
					mutationCoverage = (double)killedCoveredCount / coveredCount;
				}

				bindingListOverview.Add(new BindRowOverview(group, allCount, coveredCount, notCoveredCount, killedTotalCount, killedCoveredCount, killedNotCoveredCount, mutationScore, mutationCoverage));
			}
			return bindingListOverview;
		}

		/// <summary>
		/// Each argument is a three-way filter: true keeps only mutants with the property, false
		/// keeps only those without it, and null keeps all. Validity, coverage and equivalence are
		/// applied in that order to both the full and the killed lists, so the two counts always
		/// use the same subset.
		/// </summary>
		internal object getDetailsBindinglist(bool? onlyValid, bool? onlyCovered, bool? onlyNonequivalent)
		{
			BindingSource bindingListDetails = new BindingSource();
			List<object> source = new List<object>();

			foreach (string group in this.allMutsDM.Keys)
			{
				if (group.Length != 3)
				{
					continue;
				}
				List<DiagnosticMutant> groupMuts = this.allMutsDM[group];
				List<DiagnosticMutant> groupKilledMuts = this.killedMutantsDM[group];

				//valid
				List<DiagnosticMutant> filteredMuts = groupMuts;
				List<DiagnosticMutant> filteredKilledMuts = groupKilledMuts;

				if (onlyValid != null && (bool)onlyValid)
				{
					filteredMuts = groupMuts.Where(dm => dm.IsAlive).ToList();
					filteredKilledMuts = groupKilledMuts.Where(dm => dm.IsAlive).ToList();
				}
				else if (onlyValid != null && !(bool)onlyValid)
				{
					filteredMuts = groupMuts.Where(dm => !dm.IsAlive).ToList();
					filteredKilledMuts = groupKilledMuts.Where(dm => !dm.IsAlive).ToList();
				}
				else if (onlyValid == null)
				{
					filteredMuts = groupMuts.Where(dm => (dm.IsAlive || !dm.IsAlive)).ToList();
					filteredKilledMuts = groupKilledMuts.Where(dm => (dm.IsAlive || !dm.IsAlive)).ToList();
				}

				//covered
				if (onlyCovered != null && (bool)onlyCovered)
				{
					filteredMuts = filteredMuts.Where(dm => (dm.IsCovered)).ToList();
					filteredKilledMuts = filteredKilledMuts.Where(dm => (dm.IsCovered)).ToList();
				}
				else if (onlyCovered != null && !(bool)onlyCovered)
				{
					filteredMuts = filteredMuts.Where(dm => (!dm.IsCovered)).ToList();
					filteredKilledMuts = filteredKilledMuts.Where(dm => (!dm.IsCovered)).ToList();
				}
				else if (onlyCovered == null)
				{
					filteredMuts = filteredMuts.Where(dm => (dm.IsCovered || !dm.IsCovered)).ToList();
					filteredKilledMuts = filteredKilledMuts.Where(dm => (dm.IsCovered || !dm.IsCovered)).ToList();
				}

				//nonequivalent
				if (onlyNonequivalent != null && (bool)onlyNonequivalent)
				{
					filteredMuts = filteredMuts.Where(dm => (!dm.IsEquivalent)).ToList();
					filteredKilledMuts = filteredKilledMuts.Where(dm => (!dm.IsEquivalent)).ToList();
				}
				else if (onlyNonequivalent != null && !(bool)onlyNonequivalent)
				{
					filteredMuts = filteredMuts.Where(dm => (dm.IsEquivalent)).ToList();
					filteredKilledMuts = filteredKilledMuts.Where(dm => (dm.IsEquivalent)).ToList();
				}
				else if (onlyNonequivalent == null)
				{
					filteredMuts = filteredMuts.Where(dm => (dm.IsEquivalent || !dm.IsEquivalent)).ToList();
					filteredKilledMuts = filteredKilledMuts.Where(dm => (dm.IsEquivalent || !dm.IsEquivalent)).ToList();
				}

				// For example, onlyValid true with 8 alive mutants, 6 of them killed, gives a
				// score of 6/8 = 0.75. A filter that leaves nothing gives a score of 0.
				int allCount = filteredMuts.Count;
				int killedCount = filteredKilledMuts.Count;

				double mutationScore = 0;
				if (allCount > 0)
				{
					mutationScore = (double)killedCount / allCount;
				}

				bindingListDetails.Add(new BindRowDetails(group, allCount, killedCount, mutationScore));
			}
			return bindingListDetails;
		}

		internal object calculateTime(DataWrapper dataWrapper)
		{
			var opsList = getOpsList(dataWrapper.totalDict);

			// Per-row timings cover only alive, covered, non-equivalent mutants with three-letter
			// names, grouped by operator and Storage. Each of these mutants must have
			// MutantCreationTime and CodeCreationTime set, because .Value is read. Sums and
			// averages are in milliseconds, rounded to two decimals.
			var timeValues = dataWrapper.totalDict.Keys
				.Where(m => m.Name != null && m.Name.Length == 3 && m.IsAlive && m.IsCovered && !m.IsEquivalent)
				.OrderBy(m => m.Name)
				.GroupBy(m => new
				{
					Name = m.Name,
					Storage = m.Storage
				})
				.Select(g => new
				{
					Operator = g.Key.Name,
					Type = g.Key.Storage.ToString(),
					Count = g.Count(),
					TotalObjectCreationTime = TimeSpan.FromMilliseconds(Math.Round(g.Sum(m => m.MutantCreationTime.Value.TotalMilliseconds), 2)),
					AvgObjectCreationTime = TimeSpan.FromMilliseconds(Math.Round(g.Average(m => m.MutantCreationTime.Value.TotalMilliseconds), 2)),
					TotalCodeCreationTime = TimeSpan.FromMilliseconds(Math.Round(g.Sum(m => m.CodeCreationTime.Value.TotalMilliseconds), 2)),
					AvgCodeCreationTime = TimeSpan.FromMilliseconds(Math.Round(g.Average(m => m.CodeCreationTime.Value.TotalMilliseconds), 2))
				});

			// Subtotal rows group the same mutants by Storage alone and mark the operator as
			// "All".
			var timeValuesTypeSum = dataWrapper.totalDict.Keys
				.Where(m => m.Name != null && m.Name.Length == 3 && m.IsAlive && m.IsCovered && !m.IsEquivalent)
				.GroupBy(m => m.Storage)
				.Select(g => new
				{
					Operator = "All",
					Type = g.Key.ToString(),
					Count = g.Count(),
					TotalObjectCreationTime = TimeSpan.FromMilliseconds(Math.Round(g.Sum(m => m.MutantCreationTime.Value.TotalMilliseconds), 2)),
					AvgObjectCreationTime = TimeSpan.FromMilliseconds(Math.Round(g.Average(m => m.MutantCreationTime.Value.TotalMilliseconds), 2)),
					TotalCodeCreationTime = TimeSpan.FromMilliseconds(Math.Round(g.Sum(m => m.CodeCreationTime.Value.TotalMilliseconds), 2)),
					AvgCodeCreationTime = TimeSpan.FromMilliseconds(Math.Round(g.Average(m => m.CodeCreationTime.Value.TotalMilliseconds), 2))
				});

			// Grouping by Name.Length, which the filter fixes at three, gives one grand-total row
			// when any mutant qualifies and none otherwise.
			var timeValuesOSum = dataWrapper.totalDict.Keys
				.Where(m => m.Name != null && m.Name.Length == 3 && m.IsAlive && m.IsCovered && !m.IsEquivalent)
				.GroupBy(m => m.Name.Length)
				.Select(g => new
				{
					Operator = "All",
					Type = "All",
					Count = g.Count(),
					TotalObjectCreationTime = TimeSpan.FromMilliseconds(Math.Round(g.Sum(m => m.MutantCreationTime.Value.TotalMilliseconds), 2)),
					AvgObjectCreationTime = TimeSpan.FromMilliseconds(Math.Round(g.Average(m => m.MutantCreationTime.Value.TotalMilliseconds), 2)),
					TotalCodeCreationTime = TimeSpan.FromMilliseconds(Math.Round(g.Sum(m => m.CodeCreationTime.Value.TotalMilliseconds), 2)),
					AvgCodeCreationTime = TimeSpan.FromMilliseconds(Math.Round(g.Average(m => m.CodeCreationTime.Value.TotalMilliseconds), 2))
				});

			// Union compares the anonymous rows by value, so rows identical in every field would
			// appear only once.
			timeRes = timeValues.Union(timeValuesTypeSum).Union(timeValuesOSum);

			return timeRes;
		}

		/// <summary>
		/// Gathers the distinct mutant names in totalDict, null included if present, in the
		/// HashSet's own order.
		/// </summary>
		private List<string> getOpsList(Dictionary<DiagnosticMutant, Dictionary<string, bool>> dictionary)
		{
			HashSet<string> mutations = new HashSet<string>();

			foreach (var item in dictionary.Keys)
			{
				mutations.Add(item.Name);
			}
			return mutations.ToList();
		}
	}
}
