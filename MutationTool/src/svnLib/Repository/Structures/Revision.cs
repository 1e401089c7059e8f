/*
 * Holds one repository revision as plain strings; the int constructor stores the number as text,
 * and ToString returns it.
 */
namespace svnLib.Repository.Structures
{
    internal class Revision
    {
        public string number;
        public string date;
        public string user;
        public string changes;

        public Revision() { }

        public Revision(int _number) { number = _number + ""; }

        public override string ToString()
        {
            return number;
        }
    }
}
