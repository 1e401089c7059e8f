/*
 * A Shape base with virtual Corners, Describe and Reset, two subclasses, and a Drawing that tracks
 * its first and last shapes. Square declares new sides and label fields that hide Shape's, so its
 * own methods read 4 while inherited Shape code still sees the base fields. Triangle sets the base
 * sides field instead.
 */
using System;

namespace SampleLib
{
    public class Shape : ICloneable
    {
        protected string label = "shape";
        protected int sides;

        public Shape()
        {
        }

        public Shape(string label)
        {
            this.label = label;
        }

        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        public virtual int Corners()
        {
            return sides;
        }

        public virtual string Describe()
        {
            return this.label + ": " + this.sides;
        }

        public virtual void Reset()
        {
            sides = 0;
            label = "shape";
        }

        public object Clone()
        {
            // Shallow copy: the clone shares the label string and copies sides.
            return MemberwiseClone();
        }
    }

    public class Square : Shape
    {
        /// <summary>
        /// Hides Shape.sides. Square.Corners returns 4, but Shape.Describe and Shape.Reset work on
        /// the base field.
        /// </summary>
        protected new int sides = 4;
        protected new string label = "square";

        public Square() : base("square")
        {
        }

        public override int Corners()
        {
            return sides;
        }

        public override string Describe()
        {
            return "square " + base.Describe();
        }

        public override void Reset()
        {
            base.Reset();
            sides = 4;
        }
    }

    public class Triangle : Shape
    {
        public Triangle(string label) : base(label)
        {
            sides = 3;
        }

        public override void Reset()
        {
            base.Reset();
            sides = 3;
        }

        public int BaseCorners()
        {
            return base.Corners();
        }
    }

    public class Drawing
    {
        private Shape first;
        private Shape last;

        public bool Add(Shape shape)
        {
            if (shape.Equals(last))
                return false;
            Shape previous;
            previous = last;
            last = shape;
            if (first == null)
                first = shape;
            // True only when the shape added just before this one was the first. Adding the
            // current last shape again returns false and changes nothing.
            return previous == first;
        }
    }
}
