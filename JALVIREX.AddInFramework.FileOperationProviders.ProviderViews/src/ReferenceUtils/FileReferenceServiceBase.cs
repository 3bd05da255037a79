using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.SDK.Common;
using JALVIREX.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils
{
	/// <summary>
	/// Base class for the File Reference Service.
	/// </summary>
	public abstract class FileReferenceServiceBase : FileServiceBase, IFileReferenceService
	{
		/// <summary>
		/// Gets the SupportsUpdate value.
		/// </summary>
		/// <returns></returns>
		public virtual bool SupportsUpdate
		{
			get
			{
				// SupportsUpdate simply forwards to the abstract SupportsReferenceUpdates, so a
				// derived class sets update support in one place.
				return SupportsReferenceUpdates;
			}
		}

		/// <summary>
		/// Gets the SupportsReferenceUpdates value.
		/// </summary>
		/// <returns></returns>
		public abstract bool SupportsReferenceUpdates { get; }

		/// <summary>
		/// Lists the references contained in a particular file.
		/// </summary>
		/// <param name="file">Source input file to get references from.</param>
		/// <param name="properties">A set of properties required by the GetReferences.</param>
		public virtual GetReferencesResult GetReferences( SourceFile file,
			IDictionary<string, string> properties )
		{
			try
			{
				var propertyManagerInstance = GetPropertyManagerInstance( properties );
				// The Operation.ExitProviderProcess property ends the whole provider process with
				// exit code 1 before any reference is read; nothing after this line runs.
				if( propertyManagerInstance.GetProperty( "Operation.ExitProviderProcess" )
					.GetValueAsBool() )
				{
					Environment.Exit( 1 );
				}

				return GetReferences( file, propertyManagerInstance );
			}
			catch( Exception ex )
			{
				// The error is logged here and then rethrown unchanged, so the caller still sees
				// the original exception and stack.
				Logging.LogError( ex.ToString() );
				throw;
			}
		}

		/// <summary>
		/// Override the extraction of references 
		/// </summary>
		/// <param name="file">Source input file to get references from.</param>
		/// <param name="propertyManagerInstance">Property Manager containing attributes needed for this operation.</param>
		/// <returns></returns>
		public abstract GetReferencesResult GetReferences( SourceFile file,
			ProviderPropertyManagerInstance propertyManagerInstance );

		/// <summary>
		/// Updates the file references of a source file.
		/// </summary>
		/// <param name="file">Destination file to update references for.</param>
		/// <param name="references">A set of references that are to be updated.</param>
		/// <param name="properties">A set of properties required by the UpdateReferences.</param>
		public virtual UpdateReferencesResult UpdateReferences( SourceFile file,
			FileReferenceIn[] references, IDictionary<string, string> properties )
		{
			try
			{
				var propertyManagerInstance = GetPropertyManagerInstance( properties );
				if( propertyManagerInstance.GetProperty( "Operation.ExitProviderProcess" )
					.GetValueAsBool() )
				{
					Environment.Exit( 1 );
				}

				List<UpdatedFileReference> failedReferences = new List<UpdatedFileReference>();
				List<FileReferenceIn> refInList = new List<FileReferenceIn>();
				foreach( var refIn in references )
				{
					string message;
					// References with an invalid path never reach the derived UpdateReferences;
					// they are reported as NotProcessed with the validation message.
					if( !PathExtension.IsValidFilePath( refIn.Path, out message ) )
					{
						failedReferences.Add( new UpdatedFileReference( 
							new FileReference( refIn.RefId, refIn.Path, refIn.Path,
								UpdateSupport.True, new Dictionary<string, string>( StringComparer.InvariantCultureIgnoreCase ) ),
							FileState.NotProcessed,
							message, null ) );
					}
					else
					{
						// For a duplicate RefId the later entry wins. For example, inputs A1, B,
						// A2 with the same RefId A pass only B and A2 to the derived class, and A1
						// is logged as a warning.
						var index = refInList.FindIndex( x => x.RefId == refIn.RefId );
						if( index != -1 )
						{
							var failedRef = refInList.ElementAt( index );
							Logging.LogWarning( String.Format( "Duplicate Ref ID {0} found with Path {1}", failedRef.RefId, failedRef.Path ) );
							refInList.RemoveAt( index );
						}

 						// The replacing entry is appended at the end, so the order passed on
 						// follows the last occurrence of each RefId.
 						refInList.Add( refIn );
					}
				}

				// The derived class sees only valid, de-duplicated references, possibly an empty
				// array when all inputs failed validation.
				var result = UpdateReferences( file, refInList.ToArray(), propertyManagerInstance );

				// Append failed references
				if( failedReferences.Any() )
				{
					// A null reference list from the derived class is treated as empty so the
					// failed references can still be returned.
					var updatedReferences = result.UpdatedReferences == null? 
                        new List<UpdatedFileReference>() : new List<UpdatedFileReference>( result.UpdatedReferences );
					updatedReferences.AddRange( failedReferences );
					// Failed references come after the processed ones, and the derived result's
					// properties and exception are kept.
					return new UpdateReferencesResult( updatedReferences.ToArray(), result.ResultProperties, result.Exception );
				}

				return result;
			}
			catch( Exception ex )
			{
				Logging.LogError( ex.ToString() );
				throw;
			}
		}

		/// <summary>
		/// Updates the file references of a source file.
		/// </summary>
		/// <param name="file">Destination file to update references for.</param>
		/// <param name="references">A set of references that are to be updated.</param>
		/// <param name="propertyManagerInstance">Property Manager containing attributes needed for this operation.</param>
		public abstract UpdateReferencesResult UpdateReferences( SourceFile file,
			FileReferenceIn[] references, ProviderPropertyManagerInstance propertyManagerInstance );
	}
}
