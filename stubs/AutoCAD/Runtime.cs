// Stand-in for AutoCAD's runtime types (Autodesk.AutoCAD.Runtime): command registration, its
// exception and unit conversion in decimal units, with only the members that the plug-in calls.
using System;
using System.Globalization;

namespace Autodesk.AutoCAD.Runtime
{
    [Flags]
    public enum CommandFlags
    {
        Modal = 0,
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string groupName, string globalName, CommandFlags flags)
        {
            GlobalName = globalName;
        }

        public string GlobalName { get; }
    }

    public class Exception : System.Exception
    {
        public Exception(string message) : base(message)
        {
        }
    }

    /// <summary>Decimal units with four places, as a new drawing has them.</summary>
    public static class Converter
    {
        public static string DistanceToString(double value) =>
            value.ToString("0.0000", CultureInfo.InvariantCulture);

        /// <summary>Throws when the text is not a number.</summary>
        public static double StringToDistance(string value)
        {
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double distance))
            {
                throw new Exception("eInvalidInput");
            }
            return distance;
        }
    }
}
