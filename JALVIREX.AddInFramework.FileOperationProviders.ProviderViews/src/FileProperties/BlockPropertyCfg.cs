using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ExtensionMethods;
using System.CodeDom.Compiler;
using System;
using System.Collections.Generic;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties
{
	/// <summary>
	/// Contains configuration information for Block Property support.
	/// </summary>
	[Serializable]
	[GeneratedCode( "PipelineBuilder", "1.0.0.0" )]
	public struct BlockPropertyCfg
	{
		/// <summary>
		/// Private property.
		/// </summary>
		private bool _supportsBlockProperty;

		/// <summary>
		/// Private property.
		/// </summary>
		private IList<string> _blockFilterNames;

		/// <summary>
		/// Constructor for the BlockPropertyCfg class.
		/// </summary>
		/// <param name="supportsBlockProperty"></param>
		/// <param name="blockFilterNames"></param>
		public BlockPropertyCfg( bool supportsBlockProperty, IList<string> blockFilterNames )
		{
			_supportsBlockProperty = supportsBlockProperty;

			_blockFilterNames = blockFilterNames;
		}

		/// <summary>
		/// Gets the SupportsBlockProperty value.
		/// </summary>
		/// <returns></returns>
		public bool SupportsBlockProperty
		{
			get
			{
				return _supportsBlockProperty;
			}
		}

		/// <summary>
		/// Gets or sets the BlockFilterNames value.
		/// </summary>
		/// <returns></returns>
		public IList<string> BlockFilterNames
		{
			get
			{
				return _blockFilterNames;
			}
			set
			{
				_blockFilterNames = value;
			}
		}
	}
}
