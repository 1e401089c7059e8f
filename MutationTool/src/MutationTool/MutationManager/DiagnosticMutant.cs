using System;
using System.IO;
using System.Xml.Serialization;

namespace MutationTool.MutationManager
{
    /// <summary>
    /// Description of one generated mutant: written as XML to mutant.mutInfo beside the mutant,
    /// kept in the session's runs and, binary-serialized, as a key of the testing data.
    /// Two instances are equal when Name and Number are, so a fresh instance finds a stored one.
    /// </summary>
    [Serializable]
    public class DiagnosticMutant
    {
        private string name;
        private int number;
        private DateTime timeBegin;
        private DateTime timeEnd;
        private DateTime timeEndProcess;
        private string fileName;
        private string programPath;
        private string mutNamespace;
        private string mutClass;
        private string mutMethod;
        private string currentRevision;
        private StoringTypes storage = StoringTypes.LocalDisk;
        private bool isCovered;
        private bool isAlive;
        private bool isEquivalent;
        private int startLine;
        private int endLine;

        public DiagnosticMutant()
        {
        }

        /// <summary>
        /// Operator name (e.g. "ROR"); for the original project's entry, the solution name.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Mutant number within its operator; 0 for the original project's entry.
        /// </summary>
        public int Number
        {
            get { return number; }
            set { number = value; }
        }

        public DateTime TimeBegin
        {
            get { return timeBegin; }
            set { timeBegin = value; }
        }

        /// <summary>
        /// Set when the mutant's code has been produced.
        /// </summary>
        public DateTime TimeEnd
        {
            get { return timeEnd; }
            set { timeEnd = value; }
        }

        /// <summary>
        /// Set when the mutant has been written (and compiled, if asked for).
        /// </summary>
        public DateTime TimeEndProcess
        {
            get { return timeEndProcess; }
            set { timeEndProcess = value; }
        }

        /// <summary>
        /// Full path of the mutated source file. The same value as MutFile.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public string ProgramPath
        {
            get { return programPath; }
            set { programPath = value; }
        }

        public string MutNamespace
        {
            get { return mutNamespace; }
            set { mutNamespace = value; }
        }

        public string MutClass
        {
            get { return mutClass; }
            set { mutClass = value; }
        }

        public string MutMethod
        {
            get { return mutMethod; }
            set { mutMethod = value; }
        }

        /// <summary>
        /// The mutated file: the same value as FileName (not serialized a second time).
        /// </summary>
        [XmlIgnore]
        public string MutFile
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public string CurrentRevision
        {
            get { return currentRevision; }
            set { currentRevision = value; }
        }

        public StoringTypes Storage
        {
            get { return storage; }
            set { storage = value; }
        }

        public bool IsCovered
        {
            get { return isCovered; }
            set { isCovered = value; }
        }

        /// <summary>
        /// True when the mutant compiled.
        /// </summary>
        public bool IsAlive
        {
            get { return isAlive; }
            set { isAlive = value; }
        }

        public bool IsEquivalent
        {
            get { return isEquivalent; }
            set { isEquivalent = value; }
        }

        public int StartLine
        {
            get { return startLine; }
            set { startLine = value; }
        }

        public int EndLine
        {
            get { return endLine; }
            set { endLine = value; }
        }

        /// <summary>
        /// From TimeBegin to TimeEnd; null while either is unset.
        /// </summary>
        public TimeSpan? CodeCreationTime
        {
            get { return span(timeBegin, timeEnd); }
        }

        /// <summary>
        /// From TimeBegin to TimeEndProcess; null while either is unset.
        /// </summary>
        public TimeSpan? MutantCreationTime
        {
            get { return span(timeBegin, timeEndProcess); }
        }

        private static TimeSpan? span(DateTime from, DateTime to)
        {
            if (from == DateTime.MinValue || to == DateTime.MinValue)
                return null;
            return to - from;
        }

        public static void saveToFileHeader(StreamWriter sw)
        {
            sw.WriteLine("Mutant;File;Namespace;Class;Method;Start line;End line;Covered;Alive;Time begin;Time end;Time end process;Code creation time;Mutant creation time");
        }

        /// <summary>
        /// One line in the columns of saveToFileHeader.
        /// </summary>
        public void saveToFile(StreamWriter sw)
        {
            sw.WriteLine("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11};{12};{13}",
                ToString(), fileName, mutNamespace, mutClass, mutMethod, startLine, endLine,
                isCovered, isAlive, timeBegin, timeEnd, timeEndProcess,
                CodeCreationTime, MutantCreationTime);
        }

        /// <summary>
        /// Name followed by Number, e.g. "OAO206"; the original project's entry gives its Name only.
        /// </summary>
        public override string ToString()
        {
            if (number == 0)
                return name;
            return name + number;
        }

        public override bool Equals(object obj)
        {
            DiagnosticMutant other = obj as DiagnosticMutant;
            if (other == null)
                return false;
            return name == other.name && number == other.number;
        }

        public override int GetHashCode()
        {
            return (name == null ? 0 : name.GetHashCode()) ^ number;
        }
    }
}
