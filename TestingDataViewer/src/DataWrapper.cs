 /*
  * Loads, filters, reshapes and saves mutation-testing results that map each mutant to per-test
  * boolean outcomes, plus optional per-test durations. The file constructor restores both
  * dictionaries from a binary-serialized file, and saveAs writes them back together. Several
  * transforms rewrite totalDict in place or replace it, and three of them treat the first
  * enumerated mutant as special: deleteTrueTests2 and clearInvalid skip it, and compressDate uses
  * its results as the baseline. The getter methods turn the dictionaries into key/value string
  * lists or filtered views for display.
  */
 using System;
using System.Collections.Generic;
using System.Linq;
using MutationTool.MutationManager;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using MutationTool.Hypothesis;

namespace TestingDataViewer
{
    public class DataWrapper
    {
        /// <summary>
        /// Set only when the file holds neither supported shape; both dictionaries are then left
        /// empty.
        /// </summary>
        public bool invalidFormat = false;
        /// <summary>
        /// Maps each mutant to a dictionary of test name to boolean outcome; most methods read or
        /// rewrite this.
        /// </summary>
        public Dictionary<DiagnosticMutant, Dictionary<string, bool>> totalDict = new Dictionary<DiagnosticMutant, Dictionary<string, bool>>();
        /// <summary>
        /// Stays empty when a file in the older plain-dictionary shape is loaded, because only the
        /// wrapper shape carries durations.
        /// </summary>
        public Dictionary<string, TimeSpan> testDurationDictionary = new Dictionary<string, TimeSpan>();

        /// <summary>
        /// Starts with both dictionaries empty, so hasData reports false until data is added.
        /// </summary>
        public DataWrapper()
        {
            this.totalDict = new Dictionary<DiagnosticMutant, Dictionary<string, bool>>();
            this.testDurationDictionary = new Dictionary<string, TimeSpan>();

        }

        /// <summary>
        /// Opens the file read-only; a missing file or a stream that cannot be deserialized makes
        /// the constructor throw.
        /// </summary>
        public DataWrapper(String fileName)
        {
            // deserialize dictionary and fies containing test execution durations.
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                // The Binder property of the formatter resolves the serialized type names into
                // types while deserializing.
                BinaryFormatter bf = new BinaryFormatter { Binder = new MutFileBinder() };
                object loadedObj = bf.Deserialize(fs);

                // Accepts two layouts: the wrapper object, which holds results and durations, or a
                // bare results dictionary.
                if (loadedObj is MutFileContentClass)
                {
                    invalidFormat = false;
                    totalDict = (loadedObj as MutFileContentClass).totalDict;
                    testDurationDictionary = (loadedObj as MutFileContentClass).testsDurationTimeSpanDictionary;
                }
                else if (loadedObj is Dictionary<DiagnosticMutant, Dictionary<string, bool>>)
                {
                    totalDict = loadedObj as Dictionary<DiagnosticMutant, Dictionary<string, bool>>;
                }
                else
                {
                    invalidFormat = true;
                }
            }
        }

        /// <summary>
        /// Matches the mutant by its ToString text, and First throws InvalidOperationException when
        /// no mutant has that name.
        /// </summary>
        internal object getBindingList(string mutantName)
        {
            List<KeyValuePair<string, string>> resultList = new List<KeyValuePair<string, string>>(); ;
            
            Dictionary<string, bool> testsForMutant = totalDict.Where(n => n.Key.ToString() == mutantName).Select(n => n.Value).First();

            foreach (KeyValuePair<string,bool> kp in testsForMutant)
            {
                // Outcomes become the strings "True" or "False" so that the list can be bound as
                // pairs of text.
                resultList.Add(new KeyValuePair<string, string>(kp.Key,kp.Value.ToString()));
            }

            return resultList;
        }

        /// <summary>
        /// Durations are formatted with TimeSpan.ToString, for example 00:00:01.5000000 for 1.5
        /// seconds.
        /// </summary>
        internal object getBindingListForTimeSpan()
        {
            List<KeyValuePair<string, string>> resultList = new List<KeyValuePair<string, string>>(); ;

            foreach (KeyValuePair<string, TimeSpan> kp in testDurationDictionary)
            {
                resultList.Add(new KeyValuePair<string, string>(kp.Key, kp.Value.ToString()));
            }

            return resultList;

        }

        /// <summary>
        /// Needs a valid format and at least one entry in both dictionaries, so a file in the older
        /// shape, which has no durations, reports false.
        /// </summary>
        internal bool hasData()
        {
            bool result = false;
            if (!invalidFormat && this.totalDict.Count > 0 && this.testDurationDictionary.Count > 0)
                result = true;
            return result;
        }

        /// <summary>
        /// Always writes the wrapper shape, so a file loaded in the bare-dictionary shape is saved
        /// with its durations included; FileMode.Create overwrites any existing file.
        /// </summary>
        internal void saveAs(string filename)
        {
            using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(fs, new MutFileContentClass(testDurationDictionary,totalDict));
                fs.Close();
            }
        }

        /// <summary>
        /// Leaves the first enumerated mutant untouched and, for every other mutant, removes each
        /// test whose outcome is true.
        /// </summary>
        public void deleteTrueTests2()
        {
            List<DiagnosticMutant> deletedDiag = new List<DiagnosticMutant>();

            int count = 0;
            foreach (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> kp in totalDict)
            {
                if (count == 0)
                {
                    count++;
                }
                else
                {
                    // Names are gathered first and removed afterwards, because removing from
                    // kp.Value while enumerating it would throw.
                    List<string> testDelete = new List<string>();
                    foreach (KeyValuePair<string, bool> innerKP in kp.Value)
                    {
                        if (innerKP.Value == true)
                        {
                            testDelete.Add(innerKP.Key);
                        }
                    }

                    foreach (string tests in testDelete)
                    {
                        kp.Value.Remove(tests);
                    }
                }
            }
        }

        /// <summary>
        /// Despite its name, this keeps every tenth mutant by enumeration index (0, 10, 20, ...)
        /// and drops the rest: 25 mutants leave 3.
        /// </summary>
        public void deleteTrueTests()
        {
            Dictionary<DiagnosticMutant, Dictionary<string, bool>> tempTotalDict = new Dictionary<DiagnosticMutant, Dictionary<string, bool>>();

            int count = 0;
            foreach (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> kp in totalDict)
            {
                if (count%10==0)
                {
                    tempTotalDict.Add(kp.Key, kp.Value);
                }
                count++;
            }

            totalDict = tempTotalDict;
        }

        /// <summary>
        /// Removes the listed test names from every mutant's results, whether or not each mutant
        /// has them.
        /// </summary>
        public List<DiagnosticMutant> deleteDiagnosticLoggerTests()
        {
            List<string> TestsToRemove = new List<string>();
            TestsToRemove.Add("Castle.DynamicProxy.Tests.ModuleScopeTestCase.ExplicitSaveWorksEvenWhenMultipleAssembliesGenerated");
            TestsToRemove.Add("Castle.DynamicProxy.Tests.ClassEmitterTestCase.StaticMethodArguments");
            // A name can appear more than once in this list; the ContainsKey check makes the
            // repeated removal do nothing.
            TestsToRemove.Add("Castle.DynamicProxy.Tests.ModuleScopeTestCase.ExplicitSaveWorksEvenWhenMultipleAssembliesGenerated");
            TestsToRemove.Add("Castle.MicroKernel.Tests.SerializationTestCase.RemoteAccessToComponentGraph");
            TestsToRemove.Add("Castle.DynamicProxy.Test.SerializableClassTestCase.HashtableSerialization");
            TestsToRemove.Add("Castle.DynamicProxy.Tests.ModuleScopeTestCase.SaveWithPath");
            TestsToRemove.Add("Castle.Windsor.Tests.InterceptorsTestCase.ClassProxy");
            TestsToRemove.Add("Castle.DynamicProxy.Tests.AccessLevelTestCase.InternalConstructorIsNotReplicated");
            TestsToRemove.Add("Castle.Windsor.Tests.Adapters.ComponentModel.ContainerAdapterTestCase.AddDuplicateComponent");
            TestsToRemove.Add("Castle.DynamicProxy.Tests.BasicInterfaceProxyWithoutTargetTestCase.ProxyWithGenericTypeThatInheritFromGenericType");
            TestsToRemove.Add("Castle.DynamicProxy.Tests.ModuleScopeTestCase.SaveUnsigned");
            TestsToRemove.Add("Castle.DynamicProxy.Tests.ClassEmitterTestCase.AutomaticDefaultConstructorGeneration");
            TestsToRemove.Add("Castle.DynamicProxy.Tests.BasicClassProxyTestCase.ProxyForBaseTypeAndInterfaceFromSignedAssembly");
            TestsToRemove.Add("Castle.DynamicProxy.Tests.ModuleScopeTestCase.SaveSigned");
            TestsToRemove.Add("Castle.Core.Tests.LoggerExceptionTests.LoggerExceptionConstructors");
            TestsToRemove.Add("Castle.DynamicProxy.Tests.ClassEmitterTestCase.ForceUnsignedFalseWithSignedTypes");
            TestsToRemove.Add("Castle.DynamicProxy.Tests.ModuleScopeTestCase.ModuleScopeDoesntTryToDeleteFromCurrentDirectory");
            TestsToRemove.Add("Castle.DynamicProxy.Tests.ClassEmitterTestCase.InstanceMethodArguments");
            TestsToRemove.Add("Castle.DynamicProxy.Tests.ModuleScopeTestCase.ExplicitModulePaths");
            TestsToRemove.Add("Castle.DynamicProxy.Tests.BasicInterfaceProxyWithoutTargetTestCase.ProxyWithGenericTypeThatInheritFromGenericType");
            TestsToRemove.Add("Castle.DynamicProxy.Tests.ModuleScopeTestCase.GeneratedAssembliesDefaultName");

            List<DiagnosticMutant> deletedDiag = new List<DiagnosticMutant>();

            foreach (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> kp in this.totalDict)
            {
                    List<string> testDelete = new List<string>();
                    bool corNotBased = false;
                    foreach (string tests in TestsToRemove)
                    {
                        if (kp.Value.ContainsKey(tests))
                        {
                            kp.Value.Remove(tests);
                        }

                    }
            }
            return deletedDiag;
        }


        /// <summary>
        /// Selects mutants that are not covered, have at least one test result, have a non-null
        /// Name and have a nonzero Number.
        /// </summary>
        public List<DiagnosticMutant> getUncoveredAndKilled()
        {
            List<DiagnosticMutant> result = new List<DiagnosticMutant>();

            foreach (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> Mutant in this.totalDict)
            {
                if (!Mutant.Key.IsCovered && Mutant.Value.Count > 0 && Mutant.Key.Name!=null && Mutant.Key.Number!=0)
                    result.Add(Mutant.Key);
            }

            return result;
        }

        /// <summary>
        /// Empties the test results of any mutant whose ToString is exactly "OAO206" and keeps the
        /// mutant itself as a key.
        /// </summary>
        internal void cleanTestCases()
        {
            Dictionary<DiagnosticMutant, Dictionary<string, bool>> tempTotalDict = new Dictionary<DiagnosticMutant, Dictionary<string, bool>>();

            int count = 0;

            foreach (KeyValuePair<DiagnosticMutant, Dictionary<string,bool>> kp in totalDict)
            {
                if(kp.Key.ToString() == "OAO206")
                    kp.Value.Clear();              
                
            }
        }

        /// <summary>
        /// Keeps the first enumerated mutant whole as a baseline and reduces every other mutant to
        /// the tests whose outcome differs from the baseline; an empty totalDict makes First throw.
        /// </summary>
        internal void compressDate()
        {

            Dictionary<string, bool> firstValues = this.totalDict.First().Value;
            Dictionary<DiagnosticMutant, Dictionary<string, bool>> tempTotalDict = new Dictionary<DiagnosticMutant, Dictionary<string, bool>>();

            int counterMutant = 0;
            foreach (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> kp in totalDict)
            {
                Dictionary<string, bool> testsForMutant = new Dictionary<string, bool>();
                if (counterMutant == 0)
                {
                    // The baseline entry keeps the same inner dictionary rather than a copy, so
                    // later edits reach both views.
                    tempTotalDict.Add(kp.Key, kp.Value);
                    counterMutant++;
                }
                else
                {
                    foreach (KeyValuePair<string, bool> testResult in kp.Value)
                    {
                        try
                        {
                            // Example: baseline {A:true, B:false} and mutant {A:true, B:true,
                            // C:false} give {B:true}; C is missing from the baseline, so the
                            // lookup throws KeyNotFoundException, the catch swallows it, and C is
                            // dropped.
                            if (testResult.Value != firstValues[testResult.Key])
                                testsForMutant.Add(testResult.Key, testResult.Value);
                        }
                        catch (Exception e)
                        {

                        }
                    }

                    tempTotalDict.Add(kp.Key, testsForMutant);
                    counterMutant++;
                }
            }

            totalDict = tempTotalDict;
        }

        /// <summary>
        /// Returns each distinct non-null mutant Name that is exactly three characters long, in
        /// order of first appearance.
        /// </summary>
        internal List<string> getOperatorsList()
        {
            return totalDict.Select(k => k.Key.Name).Where(k => k != null && k.Length == 3).Distinct().ToList();
        }

        internal Dictionary<DiagnosticMutant, Dictionary<string, bool>> getMutantsForOperator(string operatorName)
        {

            // Builds a new outer dictionary, but its inner result dictionaries are the same
            // objects held in totalDict.
            return totalDict.Select(p => p).Where(p => p.Key.Name == operatorName).ToDictionary(n => n.Key, n => n.Value);
        }

        /// <summary>
        /// Removes every mutant named "COR" except the first enumerated entry, which is skipped
        /// whatever its name.
        /// </summary>
        internal void clearInvalid()
        {
            int count = 0;
            List<DiagnosticMutant> invalid = new List<DiagnosticMutant>();

            foreach (KeyValuePair<DiagnosticMutant, Dictionary<string,bool>> pair in totalDict)
            {
                if (count == 0)
                {
                    count++;
                }
                else
                {
                    if (pair.Key.Name == "COR")
                        invalid.Add(pair.Key);
                }
            }

            // Removal waits until enumeration has finished, because changing totalDict during the
            // foreach would throw InvalidOperationException.
            foreach (DiagnosticMutant d in invalid)
            {
                totalDict.Remove(d);
            }
        }
    }
}
