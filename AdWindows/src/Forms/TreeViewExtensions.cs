/*
 * Keeps a WinForms TreeView's Indent equal to a stored base indent times the container's
 * horizontal scale factor. State lives in a Data object, taken from a static collection keyed by
 * tree view and container. It re-applies the indent after each container scaling.
 */
using System;
using System.Windows.Forms;

namespace Autodesk.Windows.Forms;

public static class TreeViewExtensions
{
	private sealed class Data : ControlExtensionDataPost<TreeView>
	{
		private int? _enableAutoScaleIndent;

		protected internal override void Detach(TreeView component)
		{
			_enableAutoScaleIndent = null;
			base.Detach(component);
		}

		public void EnableAutoScaleIndent(int indent)
		{
			// A repeated call just replaces the base indent, because every scaling starts again
			// from this unscaled value.
			_enableAutoScaleIndent = indent;
			if (!base.ParentData.ContainerScaling)
			{
				ScaleIndent(base.ParentData.AbsoluteFactor);
			}
		}

		protected override void OnParentPostContainerScale(object sender, ContainerScaleEventArgs e)
		{
			if (_enableAutoScaleIndent.HasValue)
			{
				// The absolute factor is used because Indent is recomputed from the stored base
				// each time. For example, the default 19 at factor 2 gives 38.
				ScaleIndent(e.AbsoluteFactor);
			}
		}

		private void ScaleIndent(ScaleFactor2D factor)
		{
			// Only the X factor is used, since indentation is horizontal.
			base.Component.Indent = _enableAutoScaleIndent.Value * factor.X;
		}
	}

	private static readonly ControlExtensionDataCollection<TreeView, Data> _collection = new ControlExtensionDataCollection<TreeView, Data>();

	public static void EnableAutoScaleIndent(this TreeView treeView, ContainerControl container, int indent = 19)
	{
		if (treeView == null)
		{
			throw new ArgumentNullException("treeView");
		}
		if (container == null)
		{
			throw new ArgumentNullException("container");
		}
		_collection.GetCreateData(treeView, container).EnableAutoScaleIndent(indent);
	}
}
