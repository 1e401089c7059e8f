/*
 * Manual exercise routines for the Subversion client against a local file-based repository at
 * fixed C: paths, reached through a lazily created shared instance. Test_0 runs one project
 * through mkdir, checkout, update, log, commit, list and delete. Test_1 imports one folder as 100
 * projects and then deletes them. Test2 fetches the project and revision lists through
 * RepositoryManager.
 */
using System;
using svnLib.Repository.Structures;

namespace svnLib.Repository.Svn
{
    class SvnTest
    {
        private static SvnTest me = null;
        /// <summary>
        /// Creates the instance on first call, with no locking.
        /// </summary>
        public static SvnTest  instance()
        {
            if (me == null)
                me = new SvnTest();

            return me;
        }

        public void Test_0()
        {
            SvnClient svnClient = new SvnClient();

            String projectName = "file:///C:/test/svnrepo/dir_1";
            String localLink = "C:\\test\\testP1";


            // The URL has to exist before it can be checked out, so mkdir comes first.
            svnClient.mkdir(projectName, "", "");
            
            svnClient.checkout(projectName, localLink, "", "");

            svnClient.update(localLink, "", "");
            svnClient.log(projectName, "", "", 0);
            svnClient.commit(localLink, "", "");

            svnClient.list(projectName, "", "");
            svnClient.delete(projectName, "", "");
        }

        public void Test_1()
        {
            SvnClient svnClient = new SvnClient();
            // Creates testPr0 through testPr99; the second loop removes the same names.
            for (int i = 0; i < 100; i++)
            {
                svnClient.import("C:\\test\\c++Test",
                    "file:///c:/test/svnrepo/testPr" + i, "", "");
            }

            for (int i = 0; i < 100; i++)
            {
                svnClient.delete("file:///c:/test/svnrepo/testPr" + i, "", "");
            }
        }

        public void Test2()
        {
            String projectName = "file:///c:/test/svnrepo/";
            RepositoryManager manager = RepositoryManager.instance();
            System.Collections.Generic.List<SvnProject> ProjectsList = RepositoryManager.instance().getProjectsList(projectName);

            // Both lists stay in locals; nothing is checked against them.
            System.Collections.Generic.List<Revision> RevisionsList = manager.getRevisionsList(projectName, 0);

        }
    }
}
