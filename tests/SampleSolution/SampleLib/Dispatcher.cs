/*
 * Exercises delegates, overloads, exception handlers and a finally block. The constructor calls
 * Select, which points current at Minus, so Run multiplies the area by the difference. Parse and
 * Load turn exceptions into fallback values, and Load counts every call.
 */
using System;
using System.IO;

namespace SampleLib
{
    public class Dispatcher
    {
        public delegate int Operation(int a, int b);

        private Operation current;
        private int calls;
        private string lastMessage = "";

        public Dispatcher()
        {
            Select();
        }

        public int Calls
        {
            get { return calls; }
        }

        public string LastMessage
        {
            get { return lastMessage; }
        }

        public int Plus(int a, int b)
        {
            return a + b;
        }

        public int Minus(int a, int b)
        {
            return a - b;
        }

        public int Run(int a, int b)
        {
            Operation op = Area;
            // Example: Run(5, 2) is Area 10 times Minus 3, which gives 30.
            return op(a, b) * current(a, b);
        }

        public bool Odd(int n)
        {
            // Tests the lowest bit, so 7 is odd and 4 is even. In two's complement, negative odd
            // numbers also give 1.
            return (n & 1) == 1;
        }

        public void Select()
        {
            current = Minus;
        }

        public int Parse(string text)
        {
            try
            {
                return int.Parse(text);
            }
            catch (FormatException)
            {
                return -1;
            }
            catch (OverflowException)
            {
                return -2;
            }
        }

        public string Load(string path)
        {
            try
            {
                return File.ReadAllText(path);
            }
            catch (IOException)
            {
                return "";
            }
            finally
            {
                // This runs whether the read succeeds, fails with an IOException, or throws
                // something else, so calls counts every attempt.
                calls++;
            }
        }

        public int Area(int width, int height)
        {
            return width * height;
        }

        public int Area(int side)
        {
            return side * side;
        }

        public void Log(string message, int level)
        {
            lastMessage = level + ": " + message;
        }

        public void Log(string message)
        {
            Log(message, 0);
        }
    }
}
