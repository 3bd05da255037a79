/*
 * Change-state records for files, folders and custom entities. Each subclass keeps the entity it
 * was built with and answers category and lifecycle info by reading that entity's current values.
 * Only the file record overrides the checked-out, design-visualization and non-tip checks, taking
 * them from the file version and its file. LifecycleEntities wraps a sequence of entities as
 * given, and its Concat extension builds a new wrapper over both sequences joined lazily.
 */
using System.Collections.Generic;
using System.Linq;

using Connectivity.Explorer.Foundation;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;

using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;

namespace Connectivity.Explorer.DocumentPS.ViewModel
{
	public class FileChangeStateInfo : EntityChangeStateInfo
	{
		public FileChangeStateInfo(LifecycleDefinition definition, LifecycleState state, FileVersion fileVersion)
			: base(definition, state, fileVersion)
		{
			m_fileVersion = fileVersion;
		}


		public override bool IsCheckedOut
		{
			get { return m_fileVersion.File.CheckedOut; }
		}

		public override bool IsDesignVisualizationFile
		{
			get { return m_fileVersion.FileClass == FileClassification.DesignVisualization; }
		}

		public override bool IsNonTipFileVersion
		{
			get { return !m_fileVersion.RevisionInfo.IsTipVersionOfTipRevision; }
		}

		public override ICategoryInfo CategoryInfo
		{
			get { return m_fileVersion.CategoryInfo; }
		}

		public override ILifecycleInfo LifecycleInfo
		{
			get { return m_fileVersion.LifecycleInfo; }
		}

		private FileVersion m_fileVersion;
	}

	public class FolderChangeStateInfo : EntityChangeStateInfo
	{
		public FolderChangeStateInfo(LifecycleDefinition definition, LifecycleState state, Folder folder)
			: base(definition, state, folder)
		{
			m_folder = folder;
		}

		public override ICategoryInfo CategoryInfo
		{
			get { return m_folder.CategoryInfo; }
		}

		public override ILifecycleInfo LifecycleInfo
		{
			get { return m_folder.LifecycleInfo; }
		}
		
		private Folder m_folder;
	}

	public class CustomEntityChangeStateInfo : EntityChangeStateInfo
	{
		public CustomEntityChangeStateInfo(Request.Foundation.Currency.LifecycleDefinition definition, Request.Foundation.Currency.LifecycleState state, Connectivity.Services.Document.CustomEntity customEntity)
			: base(definition, state, customEntity)
		{
			m_customEntity = customEntity;
		}

		public override ICategoryInfo CategoryInfo
		{
			get { return m_customEntity.CategoryInfo; }
		}

		public override ILifecycleInfo LifecycleInfo
		{
			get { return m_customEntity.LifecycleInfo; }
		}

		private CustomEntity m_customEntity;
	}

	public class LifecycleEntities
	{
		/// <summary>
		/// One shared instance over an empty sequence, created once with the class.
		/// </summary>
		public static LifecycleEntities EmptyEntities
		{
			get { return s_emptyEntities; }
		}

		/// <summary>
		/// Stores the sequence itself rather than a copy, so a lazy query passed in is evaluated
		/// again each time Entities is enumerated.
		/// </summary>
		public LifecycleEntities(IEnumerable<IEntity> entities)
		{
			m_entities = entities;
		}

		public IEnumerable<IEntity> Entities
		{
			get { return m_entities; }
		}

	    private static LifecycleEntities s_emptyEntities = new LifecycleEntities(Enumerable.Empty<IEntity>());
        
		private IEnumerable<IEntity> m_entities;
	}

	public static class LifecycleEntities_Extensions
	{
		/// <summary>
		/// Neither input is enumerated here; reading the result yields first's entities, then
		/// second's.
		/// </summary>
		public static LifecycleEntities Concat(this LifecycleEntities first, LifecycleEntities second)
		{
			return new LifecycleEntities(first.Entities.Concat(second.Entities));
		}
	}
}
