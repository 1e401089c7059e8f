/*
 * Small integer and boolean helpers. Scale adds each result to a running total, and Mask stores
 * the AND of its arguments in flags before setting the lowest bit of the value it returns.
 */
namespace SampleLib
{
    public class Numbers
    {
        private int total;
        private int flags;

        public int Total
        {
            get { return total; }
        }

        public int Scale(int value, int factor)
        {
            int result;
            result = value * factor;
            total += result;
            return result;
        }

        public int Remainder(int a, int b)
        {
            return a % b;
        }

        public bool InRange(int x, int low, int high)
        {
            // Both bounds are inclusive: InRange(3, 3, 5) is true.
            return x >= low && x <= high;
        }

        public bool Either(bool a, bool b)
        {
            return a || b;
        }

        public int Mask(int a, int b)
        {
            flags = a & b;
            return flags | 1;
        }

        public int Count(int n)
        {
            int steps = 0;
            for (int i = 0; i < n; i++)
                steps++;
            return steps;
        }

        public int Sign(int x)
        {
            // Zero counts as positive and returns 1.
            if (x < 0)
                return -1;
            return 1;
        }
    }
}
