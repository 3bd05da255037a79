using System.Collections.Generic;
using Connectivity.ClientShared.Doc.Presentation.API.Dialogs;
using Connectivity.Request.Common.Currency;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Document.Dialogs
{
    /// <summary>
    /// What the edit-properties dialog asks of an entity class's plug-in (registered under the
    /// class id): the entities to add, reserving them while they are edited, which properties
    /// can be edited, and writing the changes.
    /// </summary>
    public interface IEditPropertiesProvider
    {
        /// <summary> The text of the dialog's "add" menu. </summary>
        string GetAddMenuText();

        /// <summary> Lets the user pick more entities to edit. </summary>
        List<IEntity> GetEntitiesToAdd();

        /// <summary> Reserves the entities for editing; those that cannot be come back in restrictions. </summary>
        List<IEntity> ReserveEntities(List<IEntity> entitiesToReserve, out Dictionary<IEntity, RequestStringInformation> restrictions);

        List<IEntity> RemoveReservations(List<IEntity> entites);

        bool IsPropertyEditableForEntity(IEntity entity, PropertyDefinition propDef);

        /// <summary> Writes the changed values; the results tell each property's outcome. </summary>
        IEntity UpdateEntity(IEntity entity, Dictionary<PropertyDefinition, object> changes, bool syncOnly, string newIterationComment, out List<Result> results);
    }
}
