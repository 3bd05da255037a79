/*
 * Wraps a view-side reference service as a contract so it can be called from across the pipeline.
 * Each member converts incoming contract-form arguments to view form, calls the view, and converts
 * any result back. Every exception is turned into a PipelineException with the original kept as
 * InnerException. ContractBase supplies the contract lifetime support, and GetSourceView lets the
 * static adapter unwrap this object on a round trip.
 */
using System;
using System.AddIn;
using System.AddIn.Contract;
using System.AddIn.Pipeline;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.References
{
  [ global::System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder","1.0.0.0")]
  public class IFileReferenceServiceViewToContractAddInAdapter : ContractBase, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceService
  {
    /// <summary>
    /// This is the wrapped service, and every contract member forwards to it.
    /// </summary>
    private JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.IFileReferenceService _view;
 
    public IFileReferenceServiceViewToContractAddInAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.IFileReferenceService view)
    {
      _view = view;
    }

    public bool SupportsUpdate
    {
      get
      {
        try
        {
          // Even a plain bool read is guarded, so a view that throws still yields a
          // PipelineException.
          return _view.SupportsUpdate;
        }
        catch (Exception e)
        {
          throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
        }
      }
    }
    

    public virtual JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.GetReferencesResult GetReferences(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.SourceFile file, System.Collections.Generic.IDictionary<string,string> properties)
    {
        try
        {
          // The conversions on both sides sit inside the try. A failure while converting the file
          // in, running the view, or converting the result out all arrive as a PipelineException.
          return GetReferencesResultAddInAdapter.ViewToContractAdapter(_view.GetReferences(SourceFileAddInAdapter.ContractToViewAdapter(file), properties)) ;
        }
        catch (Exception e)
        {
          throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
        }
    }
   

    public virtual JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdateReferencesResult UpdateReferences(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.SourceFile file, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.FileReferenceIn []references, System.Collections.Generic.IDictionary<string,string> properties)
    {
        try
        {
          // The incoming FileReferenceIn array is rebuilt in view form index for index, with null
          // kept as null, before the view sees it.
          return UpdateReferencesResultAddInAdapter.ViewToContractAdapter(_view.UpdateReferences(SourceFileAddInAdapter.ContractToViewAdapter(file), FileReferenceInArrayAddInAdapter.ContractToViewAdapter(references), properties)) ;
        }
        catch (Exception e)
        {
          throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
        }
    }
   
    public virtual void SetProperties(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderProperty[] properties, IListContract<string> values)
    {
        try
        {
          // ToIList adapts the values contract to the IList<string> that the view's SetProperties
          // takes.
          _view.SetProperties(ProviderPropertyArrayAddInAdapter.ContractToViewAdapter(properties), CollectionAdapters.ToIList<System.String>(values));
          return;
        }
        catch (Exception e)
        {
          throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
        }
    }
   
    public virtual void UpdateProperties(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderProperty[] properties, IListContract<string> values)
    {
        try
        {
          // UpdateProperties uses the same conversions as SetProperties and the same exception
          // wrapping.
          _view.UpdateProperties(ProviderPropertyArrayAddInAdapter.ContractToViewAdapter(properties), CollectionAdapters.ToIList<System.String>(values));
          return;
        }
        catch (Exception e)
        {
          throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
        }
    }
   

    /// <summary>
    /// IFileReferenceServiceAddInAdapter returns this when the adapter arrives back in its own
    /// AppDomain, so the original view is reused.
    /// </summary>
    internal JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.IFileReferenceService GetSourceView()
    {
      return _view;
    }
  }
}
