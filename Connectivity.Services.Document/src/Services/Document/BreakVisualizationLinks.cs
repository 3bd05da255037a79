/*
 * Keeps a set of BreakDesignVisualizationLinkCommandList flags in a single field and exposes each
 * flag as a read/write bool property. Callers can start from a value received from the server or
 * from an empty set, toggle individual flags through the properties, and read the combined value
 * back through ServerState. Every property tests, sets or clears only its own bits in the shared
 * field, so properties can be changed in any order without touching each other.
 */
using System;
using Connectivity.Proxies.Document.DocumentServiceProxy;

namespace Connectivity.Services.Document
{
	public class BreakVisualizationLinks
	{
		/// <summary>
		/// The combined flag value that all the bool properties read and write, and the only state
		/// the class holds.
		/// </summary>
		BreakDesignVisualizationLinkCommandList m_serverState;
		/// <summary>
		/// Takes the flags as given, so the bool properties show exactly which bits serverState
		/// already has set.
		/// </summary>
		public BreakVisualizationLinks(BreakDesignVisualizationLinkCommandList serverState)
		{
			this.m_serverState = serverState;
		}
		/// <summary>
		/// The literal 0 converts to the enum as an empty set, so every property reads false until
		/// it is set.
		/// </summary>
		public BreakVisualizationLinks()
		{
			this.m_serverState = 0;
		}
		/// <summary>
		/// Returns the flags as they stand after any property changes. The enum is a value type, so
		/// changing the returned value does not change this instance.
		/// </summary>
		public BreakDesignVisualizationLinkCommandList ServerState
		{
			get { return this.m_serverState; }
		}
		public bool CategoryChange
		{
			// True only when every bit of the CategoryChange value is present. Other set flags do
			// not affect the result.
			get { return (this.m_serverState & BreakDesignVisualizationLinkCommandList.CategoryChange) == BreakDesignVisualizationLinkCommandList.CategoryChange; }
			set
			{
				// Setting true ORs the bit in and setting false ANDs with its complement, so only
				// this flag changes. Repeating either assignment leaves the state as it is.
				if (value)
					this.m_serverState |= BreakDesignVisualizationLinkCommandList.CategoryChange;
				else
					this.m_serverState &= ~BreakDesignVisualizationLinkCommandList.CategoryChange;
			}
		}
		public bool CopyDesign
		{
			get { return (this.m_serverState & BreakDesignVisualizationLinkCommandList.CopyDesign) == BreakDesignVisualizationLinkCommandList.CopyDesign; }
			set
			{
				// For example, CopyDesign = true and then Checkin = true sets both bits, and a
				// later CopyDesign = false clears only the CopyDesign bit, leaving Checkin set.
				if (value)
					this.m_serverState |= BreakDesignVisualizationLinkCommandList.CopyDesign;
				else
					this.m_serverState &= ~BreakDesignVisualizationLinkCommandList.CopyDesign;
			}
		}
		public bool Checkin
		{
			get { return (this.m_serverState & BreakDesignVisualizationLinkCommandList.Checkin) == BreakDesignVisualizationLinkCommandList.Checkin; }
			set
			{
				if (value)
					this.m_serverState |= BreakDesignVisualizationLinkCommandList.Checkin;
				else
					this.m_serverState &= ~BreakDesignVisualizationLinkCommandList.Checkin;
			}
		}
		public bool EditProperties
		{
			// Follows the same test-all-bits rule as the other getters, so a value passed to the
			// constructor with this bit set reads true here.
			get { return (this.m_serverState & BreakDesignVisualizationLinkCommandList.EditProperties) == BreakDesignVisualizationLinkCommandList.EditProperties; }
			set
			{
				if (value)
					this.m_serverState |= BreakDesignVisualizationLinkCommandList.EditProperties;
				else
					this.m_serverState &= ~BreakDesignVisualizationLinkCommandList.EditProperties;
			}
		}
		public bool LifeCycleDefinitionChange
		{
			get { return (this.m_serverState & BreakDesignVisualizationLinkCommandList.LifeCycleDefinitionChange) == BreakDesignVisualizationLinkCommandList.LifeCycleDefinitionChange; }
			set
			{
				if (value)
					this.m_serverState |= BreakDesignVisualizationLinkCommandList.LifeCycleDefinitionChange;
				else
					this.m_serverState &= ~BreakDesignVisualizationLinkCommandList.LifeCycleDefinitionChange;
			}
		}
		public bool LifeCycleStateChange
		{
			get { return (this.m_serverState & BreakDesignVisualizationLinkCommandList.LifeCycleStateChange) == BreakDesignVisualizationLinkCommandList.LifeCycleStateChange; }
			set
			{
				if (value)
					this.m_serverState |= BreakDesignVisualizationLinkCommandList.LifeCycleStateChange;
				else
					this.m_serverState &= ~BreakDesignVisualizationLinkCommandList.LifeCycleStateChange;
			}
		}
		public bool ModifyAttachments
		{
			get { return (this.m_serverState & BreakDesignVisualizationLinkCommandList.ModifyAttachments) == BreakDesignVisualizationLinkCommandList.ModifyAttachments; }
			set
			{
				if (value)
					this.m_serverState |= BreakDesignVisualizationLinkCommandList.ModifyAttachments;
				else
					this.m_serverState &= ~BreakDesignVisualizationLinkCommandList.ModifyAttachments;
			}
		}
		public bool MoveFile
		{
			get { return (this.m_serverState & BreakDesignVisualizationLinkCommandList.MoveFile) == BreakDesignVisualizationLinkCommandList.MoveFile; }
			set
			{
				// Clearing a flag that is already clear is harmless, because AND with the
				// complement keeps every other bit as it was.
				if (value)
					this.m_serverState |= BreakDesignVisualizationLinkCommandList.MoveFile;
				else
					this.m_serverState &= ~BreakDesignVisualizationLinkCommandList.MoveFile; ;
			}
		}
		public bool MoveFolder
		{
			get { return (this.m_serverState & BreakDesignVisualizationLinkCommandList.MoveFolder) == BreakDesignVisualizationLinkCommandList.MoveFolder; }
			set
			{
				if (value)
					this.m_serverState |= BreakDesignVisualizationLinkCommandList.MoveFolder;
				else
					this.m_serverState &= ~BreakDesignVisualizationLinkCommandList.MoveFolder; ;
			}
		}
		public bool RenameFile
		{
			get { return (this.m_serverState & BreakDesignVisualizationLinkCommandList.RenameFile) == BreakDesignVisualizationLinkCommandList.RenameFile; }
			set
			{
				if (value)
					this.m_serverState |= BreakDesignVisualizationLinkCommandList.RenameFile;
				else
					this.m_serverState &= ~BreakDesignVisualizationLinkCommandList.RenameFile;
			}
		}
		public bool RenameFolder
		{
			get { return (this.m_serverState & BreakDesignVisualizationLinkCommandList.RenameFolder) == BreakDesignVisualizationLinkCommandList.RenameFolder; }
			set
			{
				if (value)
					this.m_serverState |= BreakDesignVisualizationLinkCommandList.RenameFolder;
				else
					this.m_serverState &= ~BreakDesignVisualizationLinkCommandList.RenameFolder;
			}
		}
		public bool Replace
		{
			// Like every getter here, this only reads the field and never changes the stored
			// flags.
			get { return (this.m_serverState & BreakDesignVisualizationLinkCommandList.Replace) == BreakDesignVisualizationLinkCommandList.Replace; }
			set
			{
				if (value)
					this.m_serverState |= BreakDesignVisualizationLinkCommandList.Replace;
				else
					this.m_serverState &= ~BreakDesignVisualizationLinkCommandList.Replace;
			}
		}
		public bool RevisionSchemeChange
		{
			get { return (this.m_serverState & BreakDesignVisualizationLinkCommandList.RevisionSchemeChange) == BreakDesignVisualizationLinkCommandList.RevisionSchemeChange; }
			set
			{
				if (value)
					this.m_serverState |= BreakDesignVisualizationLinkCommandList.RevisionSchemeChange;
				else
					this.m_serverState &= ~BreakDesignVisualizationLinkCommandList.RevisionSchemeChange;
			}
		}
		public bool RevisionChange
		{
			get { return (this.m_serverState & BreakDesignVisualizationLinkCommandList.RevisionChange) == BreakDesignVisualizationLinkCommandList.RevisionChange; }
			set
			{
				if (value)
					this.m_serverState |= BreakDesignVisualizationLinkCommandList.RevisionChange;
				else
					this.m_serverState &= ~BreakDesignVisualizationLinkCommandList.RevisionChange;
			}
		}
		public bool SyncronizeProperties
		{
			// The property name must match the enum member's spelling exactly, because both the
			// getter and the setter refer to the member by that name.
			get { return (this.m_serverState & BreakDesignVisualizationLinkCommandList.SyncronizeProperties) == BreakDesignVisualizationLinkCommandList.SyncronizeProperties; }
			set
			{
				// This setter changes the same single field as all the others, so ServerState
				// reflects it as soon as the assignment returns.
				if (value)
					this.m_serverState |= BreakDesignVisualizationLinkCommandList.SyncronizeProperties;
				else
					this.m_serverState &= ~BreakDesignVisualizationLinkCommandList.SyncronizeProperties;
			}
		}
	}

}		// end of namespace
