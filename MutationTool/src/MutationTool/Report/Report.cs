/*
 * Holds the figures of one mutation-testing run: the project name, test-case and mutant counts,
 * and four untyped ArrayLists of per-mutant data. The properties pass straight through to the
 * fields, so getters hand out the live lists for in-place filling and setters replace them
 * outright. Nothing here keeps the lists the same length or makes the alive and dead counts add up
 * to the total; whoever fills the report has to.
 */
using System.Windows.Forms;

namespace MutationTool.Report
{
    public class Report
    {        
        /// <summary>
        /// Null until set; the counts start at zero and the lists start empty.
        /// </summary>
        private string projectName;  //项目名称
        private int totalTestCaseQuantity = 0;  //测试用例总数
        private int totalMutantsQuantity = 0;   //编译畸形变量规程数
        private int aliveMutantsQuantity = 0;   //存活的畸形变量规程数
        private int deadMutantsQuantity = 0;    //失败的畸形变量规程数
        /// <summary>
        /// ArrayList holds object, so element types are fixed only by the code that fills these
        /// lists, and readers must cast.
        /// </summary>
        private System.Collections.ArrayList mutantsID = new System.Collections.ArrayList();  //编译畸形变量规程ID
        private System.Collections.ArrayList mutantsFailedTests = new System.Collections.ArrayList();   //每个畸形变量规程失败的测试用例
        private System.Collections.ArrayList mutantsFailedTestsQuantity = new System.Collections.ArrayList();  //每个畸形变量规程失败的测试用例数
        private System.Collections.ArrayList mutantsFragility = new System.Collections.ArrayList();     //每个畸形变量规程被成功检测出的概率
  
        public Report()
        {
        }

        public string ProjectName
        {
            get
            {
                return projectName;
            }
            set
            {
                projectName = value;
            }
        }

        /// <summary>
        /// Returns the stored list itself, so changes made through it show in the report.
        /// </summary>
        public System.Collections.ArrayList MutantsFailedTestsQuantity
        {
            get
            {
                return mutantsFailedTestsQuantity;
            }
            set
            {
                mutantsFailedTestsQuantity = value;
            }
        }

        public System.Collections.ArrayList MutantsFragility
        {
            get
            {
                return mutantsFragility;
            }
            set
            {
                mutantsFragility = value;
            }
        }

        public System.Collections.ArrayList MutantsFailedTests
        {
            get
            {
                return mutantsFailedTests;
            }
            set
            {
                mutantsFailedTests = value;
            }
        }

        public System.Collections.ArrayList MutantsID
        {
            get
            {
                return mutantsID;
            }
            set
            {
                mutantsID = value;
            }
        }

        /// <summary>
        /// Plain stores with no checks: negative or inconsistent counts are kept as given.
        /// </summary>
        public int DeadMutantsQuantity
        {
            get
            {
                return deadMutantsQuantity;
            }
            set
            {
                deadMutantsQuantity = value;
            }
        }

        public int AliveMutantsQuantity
        {
            get
            {
                return aliveMutantsQuantity;
            }
            set
            {
                aliveMutantsQuantity = value;
            }
        }

        public int TotalMutantsQuantity
        {
            get
            {
                return totalMutantsQuantity;
            }
            set
            {
                totalMutantsQuantity = value;
            }
        }

        public int TotalTestCaseQuantity
        {
            get
            {
                return totalTestCaseQuantity;
            }
            set
            {
                totalTestCaseQuantity = value;
            }
        }
    }
}
