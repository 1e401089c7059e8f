namespace svnLib.Repository.Svn
{
    /// <summary>
    /// Credentials passed to svn. None are kept, so both are empty and SvnClient leaves out
    /// --username and --password (svn then uses its cached credentials or none).
    /// </summary>
    static class SvnAuthenticationManager
    {
        public static string getDefaultUserName()
        {
            return "";
        }

        public static string getDefaultPassword()
        {
            return "";
        }
    }
}
