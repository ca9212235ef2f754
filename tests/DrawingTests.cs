/*
 * Runs each of the five solids through POLIEDRO with AcadSession.Draw and checks the geometry the
 * host lists afterwards: edge count and length, the corners merged from the lines, where the solid
 * stands against the picked point, the drag angle as a turn about Z, and that surface and solid
 * outputs share the corners of the lines. Answers are typed lines, the point and then the angle,
 * so replaying the same answers with other dialog settings gives drawings that can be compared.
 * The helpers at the end pick the lowest or highest corners within 1e-3 and compare point sets
 * regardless of order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Poliedros.Tests
{
    /// <summary>
    /// The five builders as DlgPoliedros.DibujarPoliedro runs them after POLIEDRO's dialog is
    /// accepted (solids in the order of the dialog's buttons: tetrahedron, cube, octahedron,
    /// dodecahedron, icosahedron), answered at the host's command line.
    /// </summary>
    public class DrawingTests
    {
        /// <summary>
        /// Off the origin on all three axes, so a builder that dropped any coordinate of the point
        /// would fail the centring checks.
        /// </summary>
        static readonly Point3d Picked = new Point3d(10, 20, 5);
        const string PickedAnswer = "10,20,5\n";

        public static readonly TheoryData<int> Solids = new TheoryData<int> { 0, 1, 2, 3, 4 };

        /// <summary>
        /// Each row is solid, corner count, edge count and edge length at the default size 25; only
        /// the icosahedron's edge differs from 25.
        /// </summary>
        [Theory]
        [InlineData(0, 4, 6, 25)]
        [InlineData(1, 8, 12, 25)]
        [InlineData(2, 6, 12, 25)]
        [InlineData(3, 20, 30, 25)]
        [InlineData(4, 12, 30, 15.4508)]
        public void EachSolid_IsDrawnRegular_OnAFaceCentredOnThePoint_AndTurnedByTheDragAngle(int solid, int corners, int edges, double edge)
        {
            // The same point with angle 0 and with angle 30, so the second drawing must be the
            // first turned by π/6 about the Z axis through the picked point.
            Drawing straight = AcadSession.Draw(solid, 0, 0, PickedAnswer + "0\n");
            Drawing turned = AcadSession.Draw(solid, 0, 0, PickedAnswer + "30\n");

            // The drag preview's line count must equal the number of edges that end up drawn.
            Assert.Contains($"Drag preview: {edges} lines", turned.Output);
            Assert.Equal(edges, turned.Lines.Count);
            Assert.All(turned.Lines, l => Assert.Equal(edge, Drawing.Distance(l[0], l[1]), 3));
            Assert.Equal(corners, turned.Corners.Count);
            // The lowest corners are the face resting on the plane; at least three rule out an
            // edge or a corner, and their centroid must be the picked point.
            List<Point3d> face = Lowest(turned.Corners);
            Assert.True(face.Count >= 3);
            AssertNear(Picked, Centroid(face));
            Matrix3d turn = Matrix3d.Rotation(Math.PI / 6, Vector3d.ZAxis, Picked);
            AssertSamePoints(straight.Corners.Select(p => p.TransformBy(turn)), turned.Corners);
        }

        /// <summary>The tilts of the second style (tetrahedron onto an edge, cube and
        /// dodecahedron onto a corner), and the octahedron and icosahedron untilted on a corner:
        /// what touches the plane is centred on the point and the top stands straight above it.</summary>
        [Theory]
        [InlineData(0, 2)]
        [InlineData(1, 1)]
        [InlineData(2, 1)]
        [InlineData(3, 1)]
        [InlineData(4, 1)]
        public void SecondStyle_StandsTheSolidOnThePoint_WithItsTopStraightAbove(int solid, int touching)
        {
            // Second style at angle 0: the count of lowest corners tells what touches the plane,
            // two for the tetrahedron's edge and one corner for every other solid.
            Drawing drawing = AcadSession.Draw(solid, 1, 0, PickedAnswer + "0\n");

            List<Point3d> bottom = Lowest(drawing.Corners);
            Assert.Equal(touching, bottom.Count);
            AssertNear(Picked, Centroid(bottom));
            Point3d top = Centroid(Highest(drawing.Corners));
            // The top's centroid must share the picked X and Y; only its height is free.
            AssertNear(new Point3d(Picked.X, Picked.Y, top.Z), top);
        }

        [Theory]
        [InlineData(0, 0, 4)] [InlineData(0, 1, 4)]
        [InlineData(1, 0, 6)] [InlineData(1, 1, 6)]
        [InlineData(2, 0, 8)] [InlineData(2, 1, 8)]
        [InlineData(3, 0, 12)] [InlineData(3, 1, 12)]
        [InlineData(4, 0, 20)] [InlineData(4, 1, 20)]
        public void SurfaceAndSolid_HaveTheCornersOfTheLinesDrawnFromTheSameAnswers(int solid, int style, int faces)
        {
            // Angle 40 and the same point for all three outputs, so lines, surface and solid are
            // drawn from identical answers.
            string answers = PickedAnswer + "40\n";
            Drawing lines = AcadSession.Draw(solid, style, 0, answers);
            Drawing surface = AcadSession.Draw(solid, style, 1, answers);
            Drawing solid3d = AcadSession.Draw(solid, style, 2, answers);

            Assert.Equal(faces, surface.Faces.Count);
            Assert.Empty(surface.Lines);
            foreach (Point3d[] face in surface.Faces)
            {
                // Each face corner must be one of the line corners, and every corner of a face
                // must lie in the plane through its first three corners, to three places along the
                // unit normal.
                Assert.All(face, p => Assert.Contains(lines.Corners, q => Drawing.Distance(p, q) < 1e-3));
                Vector3d normal = face[0].GetVectorTo(face[1]).CrossProduct(face[0].GetVectorTo(face[2])).GetNormal();
                Assert.All(face, p => Assert.Equal(0, normal.DotProduct(face[0].GetVectorTo(p)), 3));
            }
            AssertSamePoints(lines.Corners, solid3d.Solids.Single());
        }

        [Theory]
        [MemberData(nameof(Solids))]
        public void InAUserCoordinateSystem_ThePointAndTheTurnAreTakenInIt(int solid)
        {
            // A UCS turned 0.7 rad about (1,2,3) through (5,-3,2); it is set from the dialog
            // handler, before Accept, so it is in force when the point and the angle are read.
            Matrix3d ucs = Matrix3d.Rotation(0.7, new Vector3d(1, 2, 3), new Point3d(5, -3, 2));
            Action<System.Windows.Forms.Form> setUcs = f => Application.DocumentManager.MdiActiveDocument.Editor.CurrentUserCoordinateSystem = ucs;
            foreach (int style in new[] { 0, 1 })
            {
                foreach (int output in new[] { 0, 2 })
                {
                    Drawing world = AcadSession.Draw(solid, style, output, PickedAnswer + "30\n");
                    Drawing user = AcadSession.Draw(solid, style, output, PickedAnswer + "30\n", setUcs);
                    // Expected points are the world drawing's points mapped by the UCS matrix, for
                    // lines and for solid output in both styles.
                    IEnumerable<Point3d> expected = (output == 0 ? world.Corners : world.Solids.Single().ToList()).Select(p => p.TransformBy(ucs));
                    AssertSamePoints(expected, output == 0 ? user.Corners : user.Solids.Single().ToList());
                }
            }
        }

        [Theory]
        [MemberData(nameof(Solids))]
        public void CancellingThePointOrTheDrag_AddsNothing_AndDimzinComesBackAfterEveryDrag(int solid)
        {
            // Dimzin is set to 3 before each drag; it must read 3 again after a cancelled drag and
            // after a completed one.
            Action<System.Windows.Forms.Form> setDimzin = f => Application.DocumentManager.MdiActiveDocument.Database.Dimzin = 3;

            // A blank answer to the point prompt must stop the command before any drag begins.
            Drawing blankPoint = AcadSession.Draw(solid, 0, 0, "\n30\n");
            Assert.DoesNotContain("Drag preview", blankPoint.Output);
            Assert.Empty(blankPoint.Lines);

            // Nothing follows the point, so the drag gets no angle and no solid may be added.
            Drawing cancelledDrag = AcadSession.Draw(solid, 0, 2, PickedAnswer, setDimzin);
            Assert.Empty(cancelledDrag.Solids);
            Assert.Equal(3, Application.DocumentManager.MdiActiveDocument.Database.Dimzin);

            AcadSession.Draw(solid, 0, 2, PickedAnswer + "30\n", setDimzin);
            Assert.Equal(3, Application.DocumentManager.MdiActiveDocument.Database.Dimzin);
        }

        /// <summary>
        /// Corners within 1e-3 of the lowest Z, so rounding noise does not split a flat face.
        /// </summary>
        static List<Point3d> Lowest(List<Point3d> corners) =>
            corners.Where(p => p.Z < corners.Min(q => q.Z) + 1e-3).ToList();

        static List<Point3d> Highest(List<Point3d> corners) =>
            corners.Where(p => p.Z > corners.Max(q => q.Z) - 1e-3).ToList();

        static Point3d Centroid(List<Point3d> points) =>
            new Point3d(points.Average(p => p.X), points.Average(p => p.Y), points.Average(p => p.Z));

        static void AssertNear(Point3d expected, Point3d actual) =>
            Assert.True(Drawing.Distance(expected, actual) < 1e-3, $"expected {expected}, got {actual}");

        /// <summary>
        /// Compares as sets within 1e-3: the counts must match and each expected point needs a
        /// close point in actual, in any order.
        /// </summary>
        static void AssertSamePoints(IEnumerable<Point3d> expected, IList<Point3d> actual)
        {
            List<Point3d> wanted = expected.ToList();
            Assert.Equal(wanted.Count, actual.Count);
            Assert.All(wanted, p => Assert.Contains(actual, q => Drawing.Distance(p, q) < 1e-3));
        }
    }
}
