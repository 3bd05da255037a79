/*
 * Defines the XML shape of the block filter file: a FilterConfig root with a DWG array of Block
 * elements, each carrying Name, GUID and ExtractAttributePrompt attributes. BlockFilterCfgMgr
 * reads and writes it with XmlSerializer.
 */
using System;
using System.Xml.Serialization;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils
{
	[Serializable]
	[XmlRootAttribute(ElementName = "FilterConfig")]
	public class BlockFilterCfg
	{
		///---------------------------------------------------------------------
		///
		/// Public members
		///
		///---------------------------------------------------------------------

		[XmlArray("DWG")]
		[XmlArrayItem("Block", typeof(BlockFilter))]
		public BlockFilter[] DwgBlockFilters;
	}

	[Serializable]
	public class BlockFilter
	{
		///---------------------------------------------------------------------
		///
		/// Public properties
		///
		///---------------------------------------------------------------------

		[XmlAttributeAttribute(AttributeName = "Name")]
		public string BlockName { get; set; }

		[XmlAttributeAttribute()]
		public string GUID { get; set; }

		/// <summary>
		/// The initializer runs before XmlSerializer sets attributes, so a Block element that has
		/// no ExtractAttributePrompt attribute loads as true.
		/// </summary>
		[XmlAttributeAttribute()]
		public bool ExtractAttributePrompt { get; set; } = true;
	}
}
