/*
 * NUnit fixtures for Numbers, Shapes and Dispatcher that assert exact results of small arithmetic,
 * comparison, inheritance and exception-handling paths. A changed operator or statement in those
 * classes therefore shows up as a failed assertion. Each test builds its own instances, so no
 * state carries over between tests.
 */
using NUnit.Framework;

namespace SampleLib.Tests
{
    [TestFixture]
    public class NumbersTests
    {
        [Test]
        public void ScaleMultipliesAndAddsToTheTotal()
        {
            Numbers n = new Numbers();
            Assert.AreEqual(-12, n.Scale(-3, 4));
            Assert.AreEqual(10, n.Scale(5, 2));
            // Total adds up both Scale results: -12 + 10 = -2.
            Assert.AreEqual(-2, n.Total);
        }

        [Test]
        public void ComparisonsAndBits()
        {
            Numbers n = new Numbers();
            Assert.AreEqual(2, n.Remainder(7, 5));
            Assert.IsTrue(n.InRange(3, 3, 5));
            Assert.IsFalse(n.InRange(6, 3, 5));
            Assert.IsTrue(n.Either(false, true));
            Assert.IsFalse(n.Either(false, false));
            // 6 & 5 is 4, and 4 | 1 is 5.
            Assert.AreEqual(5, n.Mask(6, 5));
            Assert.AreEqual(3, n.Count(3));
            Assert.AreEqual(-1, n.Sign(-4));
            // Zero takes the positive branch because only x < 0 returns -1.
            Assert.AreEqual(1, n.Sign(0));
        }
    }

    [TestFixture]
    public class ShapesTests
    {
        [Test]
        public void ShapesDescribeAndResetThemselves()
        {
            Square square = new Square();
            Assert.AreEqual(4, square.Corners());
            // Square passes "square" to the base constructor. base.Describe reads Shape's own
            // sides, which is still 0, not Square's hiding field of 4.
            Assert.AreEqual("square square: 0", square.Describe());
            Triangle triangle = new Triangle("t");
            Assert.AreEqual(3, triangle.BaseCorners());
            triangle.Label = "u";
            triangle.Reset();
            Assert.AreEqual("shape", triangle.Label);
            // Reset puts the label back to "shape", and Triangle's override then restores 3 sides.
            Assert.AreEqual("shape: 3", triangle.Describe());
        }

        [Test]
        public void DrawingTellsWhetherTheFirstShapeWasTheLast()
        {
            Drawing drawing = new Drawing();
            Shape a = new Shape("a");
            // On the first Add, previous is null and first becomes a, so the result is false. The
            // second Add finds previous equal to first.
            Assert.IsFalse(drawing.Add(a));
            Assert.IsTrue(drawing.Add(new Shape("b")));
            Assert.IsFalse(drawing.Add(new Shape("c")));
            Assert.AreEqual("a", ((Shape)a.Clone()).Label);
        }
    }

    [TestFixture]
    public class DispatcherTests
    {
        [Test]
        public void RunMultipliesAreaAndDifference()
        {
            Assert.AreEqual(30, new Dispatcher().Run(5, 2));
            Assert.IsTrue(new Dispatcher().Odd(7));
            Assert.IsFalse(new Dispatcher().Odd(4));
        }

        [Test]
        public void ParseAndLoadFallBack()
        {
            Dispatcher d = new Dispatcher();
            Assert.AreEqual(12, d.Parse("12"));
            Assert.AreEqual(-1, d.Parse("x"));
            Assert.AreEqual(-2, d.Parse("99999999999"));
            Assert.AreEqual("", d.Load("/nonexistent/file"));
            Assert.AreEqual(1, d.Calls);
        }

        [Test]
        public void AreaAndLog()
        {
            Dispatcher d = new Dispatcher();
            Assert.AreEqual(6, d.Area(2, 3));
            Assert.AreEqual(9, d.Area(3));
            d.Log("hi");
            Assert.AreEqual("0: hi", d.LastMessage);
        }
    }
}
