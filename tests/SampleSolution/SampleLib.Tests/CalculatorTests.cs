/*
 * NUnit tests of Calculator; MaxTakesTheLarger calls Max with the larger value first and then
 * second, so a comparison that picks the wrong operand fails.
 */
using NUnit.Framework;

namespace SampleLib.Tests
{
    [TestFixture]
    public class CalculatorTests
    {
        [Test]
        public void AddSums()
        {
            Assert.AreEqual(5, new Calculator().Add(2, 3));
        }

        [Test]
        public void MaxTakesTheLarger()
        {
            Assert.AreEqual(7, new Calculator().Max(7, 4));
            Assert.AreEqual(7, new Calculator().Max(4, 7));
        }
    }
}
