// Stand-in for the AutoCAD program itself (acad.exe): it loads a plug-in as NETLOAD would,
// registers its [CommandMethod] commands and runs the commands typed at its command line
// (standard input, one a line), listing after each what it added to the drawing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD
{
    public static class Host
    {
        /// <summary>acad.exe &lt;plug-in.dll&gt; [--version X.Y]</summary>
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: acad.exe <plug-in.dll> [--version X.Y]");
                return 2;
            }
            int version = Array.IndexOf(args, "--version");
            // Without --version, or with --version as the last argument, the application reports a
            // fixed 18.1 rather than the version of a running program.
            Application.Version = version >= 0 && version + 1 < args.Length ? Version.Parse(args[version + 1]) : new Version(18, 1);
            Application.DocumentManager = new DocumentCollection();

            Dictionary<string, MethodInfo> commands = new Dictionary<string, MethodInfo>();
            foreach (MethodInfo method in Assembly.LoadFrom(args[0]).GetTypes().SelectMany(t => t.GetMethods()))
            {
                CommandMethodAttribute command = method.GetCustomAttribute<CommandMethodAttribute>();
                if (command != null)
                {
                    commands[command.GlobalName.ToUpperInvariant()] = method;
                }
            }
            Console.WriteLine($"AutoCAD {Application.Version} stand-in: loaded {string.Join(", ", commands.Keys)}");

            while (true)
            {
                Console.Write("\nCommand: ");
                string line = EditorInput.CommandLine.ReadLine();
                if (line == null)
                {
                    return 0;
                }
                line = line.Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                if (!commands.TryGetValue(line.ToUpperInvariant(), out MethodInfo method))
                {
                    Console.WriteLine($"\nUnknown command \"{line}\".");
                    continue;
                }
                List<Entity> drawing = Application.DocumentManager.MdiActiveDocument.Database.Entities;
                int before = drawing.Count;
                try
                {
                    // A new instance of the declaring class is made for every run of an instance
                    // command, so its fields never carry over between runs, unlike AutoCAD, which
                    // keeps one instance of the class per document.
                    method.Invoke(method.IsStatic ? null : Activator.CreateInstance(method.DeclaringType), null);
                }
                catch (TargetInvocationException e)
                {
                    Console.WriteLine($"\n{e.InnerException.GetType().Name}: {e.InnerException.Message}");
                }
                Console.WriteLine();
                foreach (Entity entity in drawing.Skip(before))
                {
                    Console.WriteLine(Describe(entity));
                }
            }
        }

        static string Describe(Entity entity) => entity switch
        {
            Line line => $"LINE {Format(line.StartPoint)} {Format(line.EndPoint)}",
            Surface surface => "SURFACE" + string.Concat(surface.Faces.Select(f => "\n  FACE " + string.Join(" ", f.Select(Format)))),
            Solid3d solid => "3DSOLID " + string.Join(" ", solid.Corners().Select(Format)),
            _ => entity.GetType().Name,
        };

        static string Format(Point3d p) => string.Format(CultureInfo.InvariantCulture, "({0:0.######},{1:0.######},{2:0.######})", p.X, p.Y, p.Z);
    }
}
