// Stand-in for the C# syntax-tree library (NRefactory 4 API): source positions and specials
// (comments, preprocessor directives) kept beside the tree. Written from the callers' use.
using System;
using System.Collections.Generic;

namespace ICSharpCode.NRefactory
{
    /// <summary>
    /// A position in the source: 1-based line and column; (0,0) means unknown.
    /// X is the column and Y the line, so it equals a System.Drawing.Point with the same X and Y.
    /// </summary>
    public struct Location : IComparable<Location>
    {
        public static readonly Location Empty = new Location(0, 0);

        private int x, y;

        public Location(int column, int line)
        {
            x = column;
            y = line;
        }

        public int X { get { return x; } set { x = value; } }
        public int Y { get { return y; } set { y = value; } }
        public int Line { get { return y; } set { y = value; } }
        public int Column { get { return x; } set { x = value; } }
        public bool IsEmpty { get { return x <= 0 && y <= 0; } }

        public override bool Equals(object obj)
        {
            if (obj is Location)
                return ((Location)obj).x == x && ((Location)obj).y == y;
            if (obj is System.Drawing.Point)
                return ((System.Drawing.Point)obj).X == x && ((System.Drawing.Point)obj).Y == y;
            return false;
        }

        public override int GetHashCode()
        {
            return unchecked(87 * x ^ y);
        }

        public override string ToString()
        {
            return "(Line " + y + ", Col " + x + ")";
        }

        public int CompareTo(Location other)
        {
            if (y != other.y)
                return y.CompareTo(other.y);
            return x.CompareTo(other.x);
        }

        public static bool operator ==(Location a, Location b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Location a, Location b) { return !(a == b); }
        public static bool operator <(Location a, Location b) { return a.CompareTo(b) < 0; }
        public static bool operator >(Location a, Location b) { return a.CompareTo(b) > 0; }
        public static bool operator <=(Location a, Location b) { return a.CompareTo(b) <= 0; }
        public static bool operator >=(Location a, Location b) { return a.CompareTo(b) >= 0; }
    }

    /// <summary>A comment, preprocessor directive or inactive source text beside the tree.</summary>
    public interface ISpecial
    {
        Location StartPosition { get; }
        Location EndPosition { get; }
    }

    public abstract class AbstractSpecial : ISpecial
    {
        private Location startPosition, endPosition;

        protected AbstractSpecial(Location startPosition, Location endPosition)
        {
            this.startPosition = startPosition;
            this.endPosition = endPosition;
        }

        public Location StartPosition { get { return startPosition; } }
        public Location EndPosition { get { return endPosition; } }
    }

    public enum CommentType { SingleLine, Block, Documentation }

    /// <summary>A comment; Text is the comment as written, delimiters included.</summary>
    public class Comment : AbstractSpecial
    {
        private CommentType commentType;
        private string text;

        public Comment(CommentType commentType, string text, Location startPosition, Location endPosition)
            : base(startPosition, endPosition)
        {
            this.commentType = commentType;
            this.text = text;
        }

        public CommentType CommentType { get { return commentType; } }
        public string CommentText { get { return text; } }

        public override string ToString()
        {
            return text;
        }
    }

    /// <summary>
    /// A preprocessor directive line (Cmd such as "#region", Arg the rest of the line), or
    /// inactive source text between conditional directives (Cmd empty, Arg the text as written).
    /// </summary>
    public class PreprocessingDirective : AbstractSpecial
    {
        private string cmd;
        private string arg;

        public PreprocessingDirective(string cmd, string arg, Location startPosition, Location endPosition)
            : base(startPosition, endPosition)
        {
            this.cmd = cmd;
            this.arg = arg;
        }

        public string Cmd { get { return cmd; } }
        public string Arg { get { return arg; } }
        public bool IsInactiveText { get { return cmd.Length == 0; } }

        public override string ToString()
        {
            if (IsInactiveText)
                return arg;
            return arg.Length == 0 ? cmd : cmd + " " + arg;
        }
    }
}
