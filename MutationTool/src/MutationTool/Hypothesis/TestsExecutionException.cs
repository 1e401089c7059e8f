/*
 * Exception whose only data is a message, forwarded to Exception.
 */
using System;

namespace MutationTool.Hypothesis
{
    public class TestsExecutionException : Exception
    {
        public TestsExecutionException(string message)
            : base(message)
        {

        }
    }
}
