// Stand-in for AutoCAD's command line input (Autodesk.AutoCAD.EditorInput): every prompt is
// answered by a line typed at the host's command line (standard input), with only the members
// that the plug-in calls.
using System;
using System.Globalization;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus
    {
        None,
        Cancel,
        OK,
    }

    public enum SamplerStatus
    {
        OK,
        NoChange,
        Cancel,
    }

    public enum CursorType
    {
        RubberBand,
    }

    public enum UserInputControls
    {
        NullResponseAccepted,
    }

    public abstract class PromptOptions
    {
        protected PromptOptions(string message)
        {
            Message = message;
        }

        public string Message { get; set; }

        public bool AllowNone { get; set; }
    }

    public class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message)
        {
        }
    }

    public class PromptDistanceOptions : PromptOptions
    {
        public PromptDistanceOptions(string message) : base(message)
        {
        }

        public bool AllowNegative { get; set; } = true;
        public bool AllowZero { get; set; } = true;
    }

    public class JigPromptAngleOptions
    {
        public JigPromptAngleOptions(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
        public double DefaultValue { get; set; }
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
        public CursorType Cursor { get; set; }
        public UserInputControls UserInputControls { get; set; }
    }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status)
        {
            Status = status;
        }

        public PromptStatus Status { get; }
    }

    public class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus status, Point3d value = default) : base(status)
        {
            Value = value;
        }

        public Point3d Value { get; }
    }

    public class PromptDoubleResult : PromptResult
    {
        internal PromptDoubleResult(PromptStatus status, double value = 0) : base(status)
        {
            Value = value;
        }

        public double Value { get; }
    }

    /// <summary>The host's command line: a prompt is written, and the answer is the next line typed.</summary>
    static class CommandLine
    {
        /// <summary>Asks until parse accepts the line; a blank line or the end of input answers
        /// blank or null.</summary>
        internal static T Ask<T>(string message, Func<T> blank, T endOfInput, Func<double[], T> parse)
        {
            while (true)
            {
                Console.Write("\n" + message.Trim() + " ");
                string line = ReadLine();
                if (line == null)
                {
                    return endOfInput;
                }
                line = line.Trim();
                T answer = line.Length == 0 ? blank() : Parse(line, parse);
                if (answer != null)
                {
                    return answer;
                }
            }
        }

        /// <summary>Set once a dialog has been shown; until then Windows Forms is left alone, as it
        /// needs a display.</summary>
        internal static bool FormShown;

        /// <summary>Reads the next line typed, after Windows Forms has carried out what is
        /// pending for the plug-in's forms, such as hiding a dialog or taking away the window of
        /// one disposed, so that it is seen while the line is awaited.</summary>
        internal static string ReadLine()
        {
            if (FormShown)
            {
                System.Windows.Forms.Application.DoEvents();
            }
            return Console.ReadLine();
        }

        static T Parse<T>(string line, Func<double[], T> parse)
        {
            string[] parts = line.Split(',');
            double[] numbers = new double[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
                {
                    return default;
                }
            }
            return parse(numbers);
        }
    }

    public class Editor
    {
        public Matrix3d CurrentUserCoordinateSystem { get; set; } = Matrix3d.Identity;

        public void WriteMessage(string message)
        {
            Console.Write(message);
        }

        /// <summary>Takes x,y or x,y,z.</summary>
        public PromptPointResult GetPoint(PromptPointOptions options) =>
            CommandLine.Ask(options.Message, () => new PromptPointResult(PromptStatus.None),
                new PromptPointResult(PromptStatus.Cancel),
                n => n.Length == 2 || n.Length == 3
                    ? new PromptPointResult(PromptStatus.OK, new Point3d(n[0], n[1], n.Length == 3 ? n[2] : 0))
                    : null);

        /// <summary>Takes a number, and asks again while the options refuse it.</summary>
        public PromptDoubleResult GetDistance(PromptDistanceOptions options) =>
            CommandLine.Ask(options.Message,
                () => options.AllowNone ? new PromptDoubleResult(PromptStatus.None) : null,
                new PromptDoubleResult(PromptStatus.Cancel),
                n => n.Length != 1 || (n[0] < 0 && !options.AllowNegative) || (n[0] == 0 && !options.AllowZero)
                    ? null
                    : new PromptDoubleResult(PromptStatus.OK, n[0]));

        /// <summary>Samples the jig once, then lets it draw once and says how many lines it drew.</summary>
        public PromptResult Drag(DrawJig jig)
        {
            if (jig.Sample(new JigPrompts()) == SamplerStatus.Cancel)
            {
                return new PromptResult(PromptStatus.Cancel);
            }
            GraphicsInterface.WorldDraw draw = new GraphicsInterface.WorldDraw();
            jig.Draw(draw);
            Console.WriteLine($"\nDrag preview: {draw.Geometry.LinesDrawn} lines");
            return new PromptResult(PromptStatus.OK);
        }
    }

    public class JigPrompts
    {
        internal JigPrompts()
        {
        }

        /// <summary>Reads an angle in degrees and gives it in radians; a blank line gives the
        /// options' default value.</summary>
        public PromptDoubleResult AcquireAngle(JigPromptAngleOptions options) =>
            CommandLine.Ask(options.Message, () => new PromptDoubleResult(PromptStatus.OK, options.DefaultValue),
                new PromptDoubleResult(PromptStatus.Cancel),
                n => n.Length == 1 ? new PromptDoubleResult(PromptStatus.OK, n[0] * Math.PI / 180) : null);
    }

    public abstract class DrawJig
    {
        protected abstract SamplerStatus Sampler(JigPrompts prompts);

        protected abstract bool WorldDraw(GraphicsInterface.WorldDraw draw);

        internal SamplerStatus Sample(JigPrompts prompts) => Sampler(prompts);

        internal bool Draw(GraphicsInterface.WorldDraw draw) => WorldDraw(draw);
    }
}

namespace Autodesk.AutoCAD.GraphicsInterface
{
    public class WorldDraw
    {
        internal WorldDraw()
        {
        }

        public WorldGeometry Geometry { get; } = new WorldGeometry();
    }

    public class WorldGeometry
    {
        internal int LinesDrawn { get; private set; }

        public bool WorldLine(Point3d startPoint, Point3d endPoint)
        {
            LinesDrawn++;
            return true;
        }
    }
}
