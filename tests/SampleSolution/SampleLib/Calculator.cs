/*
 * Adds two integers and returns the larger one; when the two are equal, it returns b.
 */
namespace SampleLib
{
    public class Calculator
    {
        public int Add(int a, int b)
        {
            return a + b;
        }

        public int Max(int a, int b)
        {
            if (a > b)
                return a;
            return b;
        }
    }
}
