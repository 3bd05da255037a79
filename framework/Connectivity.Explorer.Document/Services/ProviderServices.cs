using System;
using System.Collections.Generic;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document.Services
{
    /// <summary> The history panel's filters, which the plug-ins add (e.g. by revision). </summary>
    public interface IHistoryPanelProviderService
    {
        void AddFilter(IHistoryFilterProvider filter);

        IList<IHistoryFilterProvider> Filters { get; }
    }

    /// <summary> The version slider's label providers, which the plug-ins add. </summary>
    public interface IVersionSliderProviderService
    {
        void AddFilter(IVersionSliderProvider provider);

        IList<IVersionSliderProvider> Filters { get; }
    }

    /// <summary> The application's say in a rename, set by a plug-in. </summary>
    public interface IRenameProviderService
    {
        IRenameProvider Provider { get; set; }
    }

    /// <summary> The application's say in a move, set by a plug-in. </summary>
    public interface IMoveProviderService
    {
        IMoveProvider Provider { get; set; }
    }

    /// <summary> The application's part of the view tab, set by a plug-in. </summary>
    public interface IViewTabProviderService
    {
        IViewTabProvider Provider { get; set; }
    }

    /// <summary> The command that edits a file's attachments, set by a plug-in. </summary>
    public interface IAttachmentProviderService
    {
        ExplorerCommand Provider { get; set; }
    }

    /// <summary> The extra columns of a command's relationship grid, by the command's type. </summary>
    public interface IRelationshipGridProviderService
    {
        void SetProvider(Type commandType, IRelationshipGridProvider provider);

        /// <summary> The command's provider; null when none is set. </summary>
        IRelationshipGridProvider GetProvider(Type commandType);
    }

    public class HistoryPanelProviderService : IHistoryPanelProviderService
    {
        private readonly List<IHistoryFilterProvider> m_filters = new List<IHistoryFilterProvider>();

        public void AddFilter(IHistoryFilterProvider filter)
        {
            m_filters.Add(filter);
        }

        public IList<IHistoryFilterProvider> Filters
        {
            get { return m_filters; }
        }
    }

    public class VersionSliderProviderService : IVersionSliderProviderService
    {
        private readonly List<IVersionSliderProvider> m_filters = new List<IVersionSliderProvider>();

        public void AddFilter(IVersionSliderProvider provider)
        {
            m_filters.Add(provider);
        }

        public IList<IVersionSliderProvider> Filters
        {
            get { return m_filters; }
        }
    }

    public class RenameProviderService : IRenameProviderService
    {
        public IRenameProvider Provider { get; set; }
    }

    public class MoveProviderService : IMoveProviderService
    {
        public IMoveProvider Provider { get; set; }
    }

    public class ViewTabProviderService : IViewTabProviderService
    {
        public IViewTabProvider Provider { get; set; }
    }

    public class AttachmentProviderService : IAttachmentProviderService
    {
        public ExplorerCommand Provider { get; set; }
    }

    public class RelationshipGridProviderService : IRelationshipGridProviderService
    {
        private readonly Dictionary<Type, IRelationshipGridProvider> m_providers = new Dictionary<Type, IRelationshipGridProvider>();

        public void SetProvider(Type commandType, IRelationshipGridProvider provider)
        {
            m_providers[commandType] = provider;
        }

        public IRelationshipGridProvider GetProvider(Type commandType)
        {
            IRelationshipGridProvider provider;
            return commandType != null && m_providers.TryGetValue(commandType, out provider) ? provider : null;
        }
    }
}
