namespace Autodesk.DataManagement.Client.Framework.Currency
{
    /// <summary> Why an operation on an entity can't go ahead: the entity's name and the reason, shown in a restrictions dialog. </summary>
    public class Restriction
    {
        public Restriction(string entityName, string restrictionText, bool isOverridable)
        {
            EntityName = entityName;
            RestrictionText = restrictionText;
            IsOverridable = isOverridable;
        }

        public string EntityName { get; private set; }

        public string RestrictionText { get; private set; }

        public bool IsOverridable { get; private set; }
    }
}
