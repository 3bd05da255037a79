/*
 * Defines the shared callback, enums and interfaces for the document explorer's add/remove
 * properties command and for template path selection. The provider interface takes the command
 * context, the entity list and the property definition lists at each step it declares.
 */
using System;
using System.Collections.Generic;
using Connectivity.ClientShared.Doc.Presentation.API;
using Connectivity.Explorer.DocumentPS.Properties;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Framework;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.DocumentPS
{
    public delegate void ColumnValueChangedDelegate(Int64 entityVersionId);

    public enum CommandName
    {
        New,
        Copy,
        Edit
    };

    public interface ITemplateItem
    {
        string DisplayPath { get; }
        TemplatePath GetSelectedPath();
        bool ValidatePath();
    }

    public enum TemplatePathType
    {
        LocalPath,
        VaultPath,
        /// <summary>
        /// Local has the same underlying value as LocalPath, so a value compares equal under either
        /// name.
        /// </summary>
        Local = LocalPath
    }

    public interface IAddRemovePropertiesProvider
    {
        bool HasValidSelections( ExplorerCommandContext context );
        bool PreprocessSelections(ExplorerCommandContext context, List<IEntity> entities);
        /// <summary>
        /// The definitions to add and the definitions to remove arrive as separate lists, and the
        /// result is a new entity list.
        /// </summary>
        List<IEntity> UpdateEntityPropertyDefinitions( List<IEntity> entities, List<PropertyDefinition> propDefsToAdd, List<PropertyDefinition> propDefsToRemove );
        void CommandCanceled( List<IEntity> entities );
    }
}
