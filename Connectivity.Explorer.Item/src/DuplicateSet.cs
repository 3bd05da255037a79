/*
 * Pairs one main item revision with the item revisions held as its duplicates; both are plain
 * settable properties with no checks, and DuplicateItems stays null until assigned.
 */
using System.Collections.Generic;
using Connectivity.Explorer.Document;
using Connectivity.Services.Document;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
	public class DuplicateSet
	{
		private Connectivity.Services.Item.ItemRevision m_mainItemIteration;
		private List<Connectivity.Services.Item.ItemRevision> m_duplicateItems;
		public Connectivity.Services.Item.ItemRevision MainItemIteration
		{
			get
			{
				return m_mainItemIteration;
			}
			set
			{
				this.m_mainItemIteration = value;
			}
		}
		public List<Connectivity.Services.Item.ItemRevision> DuplicateItems
		{
			get
			{
				return m_duplicateItems;
			}
			set
			{
				this.m_duplicateItems = value;
			}
		}
	}
}
