/*
 * Defines a tree node (folder, file, assembly or part) with display text, a settable check state,
 * and parent and child links.
 */
using System;
using System.Collections;

namespace Connectivity.AutoCAD.Forms
{
	public interface IModel
	{
		string FileName { get; }
		string DisplayName { get; }
		bool HasCheckbox { get; }
		bool Checked { get; set; }
		bool Enabled { get; }
		NodeType Type { get; }
		Id Identifier { get; }
		IModel[] Children { get; }
		IModel Parent { get; }
		IEnumerator ChildrenIterator { get; }
		String WorkingFolder { get; }
	}

	public enum NodeType
	{
		Folder,
		File,
		Assembly,
		Part
	}
}
