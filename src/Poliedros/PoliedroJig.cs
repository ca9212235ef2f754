/*
 * An AutoCAD drag preview that rotates a set of lines about a base point, around the Z axis of the
 * given coordinate system, following the cursor angle; the caller reads the final angle when the
 * jig ends.
 */
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Poliedros
{
	public sealed class PoliedroJig : DrawJig
	{
		DBObjectCollection lines;

		Point3d basePoint;

		double angle;

		Vector3d normal;

		Matrix3d transform;

		public PoliedroJig(DBObjectCollection col, Point3d pt, double áng, Matrix3d scp)
		{
			lines = col;
			basePoint = pt;
			angle = áng;
			normal = scp.CoordinateSystem3d.Zaxis;
		}

		protected override SamplerStatus Sampler(JigPrompts jp)
		{
			JigPromptAngleOptions jigPromptAngleOptions = new JigPromptAngleOptions(Polyhedra.Messages.GetString(4337));
			jigPromptAngleOptions.DefaultValue = 0.0;
			jigPromptAngleOptions.BasePoint = basePoint;
			jigPromptAngleOptions.UseBasePoint = true;
			jigPromptAngleOptions.Cursor = CursorType.RubberBand;
			jigPromptAngleOptions.UserInputControls = UserInputControls.NullResponseAccepted;
			PromptDoubleResult promptDoubleResult = jp.AcquireAngle(jigPromptAngleOptions);
			// Any status other than OK ends the jig with Cancel.
			if (promptDoubleResult.Status != PromptStatus.OK)
			{
				return SamplerStatus.Cancel;
			}
			// An unchanged angle returns NoChange, so no redraw is requested.
			if (angle == promptDoubleResult.Value)
			{
				return SamplerStatus.NoChange;
			}
			angle = promptDoubleResult.Value;
			return SamplerStatus.OK;
		}

		protected override bool WorldDraw(Autodesk.AutoCAD.GraphicsInterface.WorldDraw draw)
		{
			// The rotation is rebuilt from the latest angle on every draw; only the transformed
			// endpoints are drawn, and the lines themselves stay unmodified.
			transform = Matrix3d.Rotation(angle, normal, basePoint);
			try
			{
				// A non-Line element fails the cast, and the catch makes the method return false.
				foreach (Line item in lines)
				{
					draw.Geometry.WorldLine(item.StartPoint.TransformBy(transform), item.EndPoint.TransformBy(transform));
				}
				return true;
			}
			catch (System.Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Holds the constructor's angle until a sample changes it.
		/// </summary>
		public double Ángulo()
		{
			return angle;
		}
	}
}
