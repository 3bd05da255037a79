using System;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Services.Foundation;
using Connectivity.Services.Item;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Explorer.Item
{
    /// <summary> Where the renumbering of one item stands in the change-item-number dialog. </summary>
    public enum ItemNumberGenerationState
    {
        /// <summary> The fields were edited and no number has been asked for since. </summary>
        Undefined,
        /// <summary> Every field holds a valid value, so a number can be asked for. </summary>
        Valid,
        /// <summary> The server gave the new number. </summary>
        NumberChecked,
    }

    /// <summary> One field of a numbering scheme as an item's row edits it: its value and whether the value is valid. </summary>
    public class FieldDescription
    {
        private readonly NumberingSchemeField m_field;

        public FieldDescription(NumberingSchemeField field)
        {
            m_field = field;
            Value = field.PreviewValue;
        }

        public string Name
        {
            get { return m_field.Name; }
        }

        /// <summary> The kind of field (free text, list, delimiter, …). </summary>
        public Type Type
        {
            get { return m_field.GetType(); }
        }

        public string Value { get; set; }

        /// <summary> The longest free text; 0 for other fields. </summary>
        public int MaxLength
        {
            get { FreeTextField freeText = m_field as FreeTextField; return freeText == null ? 0 : freeText.MaxLength; }
        }

        /// <summary> The values a list field offers; empty for other fields. </summary>
        public List<CodeWord> CodeList
        {
            get { PredefinedListField list = m_field as PredefinedListField; return list == null || list.CodeList == null ? new List<CodeWord>() : list.CodeList; }
        }

        /// <summary> Why the last validated value is not valid; empty when it is. </summary>
        public string ErrorText { get; private set; } = string.Empty;

        /// <summary> Whether the value fits the field: a free text within its lengths, a list value among its codes. </summary>
        public bool ValidateInput()
        {
            string value = Value ?? string.Empty;
            FreeTextField freeText = m_field as FreeTextField;
            if (freeText != null && value.Length < freeText.MinLength)
                ErrorText = string.Format(Resource.IDS_CONSTRAINT_RESTRICTION_MINLENGTH, freeText.MinLength);
            else if (freeText != null && freeText.MaxLength > 0 && value.Length > freeText.MaxLength)
                ErrorText = string.Format(Resource.IDS_CONSTRAINT_RESTRICTION_MAXLENGTH, freeText.MaxLength);
            else if (m_field is PredefinedListField && !CodeList.Any(c => c.Code == value))
                ErrorText = Resource.IDS_CONSTRAINT_RESTRICTION_LISTOFVALUES;
            else
                ErrorText = string.Empty;
            return ErrorText.Length == 0;
        }
    }

    /// <summary>
    /// The renumbering of one item with a numbering scheme: the scheme's fields with the values
    /// entered for the item, the number they give (a preview until the server generates it), and
    /// the existing item that replaces this one instead, if one is chosen.
    /// </summary>
    public class ItemNumberInfo
    {
        public ItemNumberInfo(ItemRevision itemRevision, INumberingScheme scheme)
        {
            ItemRevision = itemRevision;
            OldItemNumber = itemRevision.ItemNumber;
            Fields = scheme == null ? new List<FieldDescription>() : scheme.Fields.Select(f => new FieldDescription(f)).ToList();
            UpdateState();
        }

        public ItemRevision ItemRevision { get; private set; }

        public long ItemMasterId
        {
            get { return ItemRevision.MasterId; }
        }

        public string OldItemNumber { get; private set; }

        private string m_name;

        /// <summary> The item's title unless a name was set (BuildItemNames, or a copy kept by the form). </summary>
        public string Name
        {
            get { return m_name ?? ItemRevision.Title; }
            set { m_name = value; }
        }

        /// <summary> Sets each entry's name to its item's title as the server holds it now. </summary>
        public static void BuildItemNames(Connection connection, List<ItemNumberInfo> infos)
        {
            List<ItemRevision> current = ItemServices.Instance.GetItemRevisionsByItemIterationIds(connection, infos.Select(i => i.ItemRevision.IterationID).ToList());
            foreach (ItemNumberInfo info in infos)
            {
                ItemRevision rev = current.FirstOrDefault(r => r.IterationID == info.ItemRevision.IterationID);
                info.Name = rev == null ? info.ItemRevision.Title : rev.Title;
            }
        }

        public List<FieldDescription> Fields { get; private set; }

        public ItemNumberGenerationState ItemNumberGenerationState { get; set; }

        /// <summary> The number the server generated. </summary>
        public string NewItemNumber { get; set; }

        /// <summary> An existing item chosen to stand in for this one; null when the item is renumbered. </summary>
        public ItemRevision ReplaceWithItem { get; set; }

        /// <summary> The generated number, or the fields' values joined until there is one. </summary>
        public string Preview
        {
            get
            {
                if (ItemNumberGenerationState == ItemNumberGenerationState.NumberChecked && NewItemNumber != null)
                    return NewItemNumber;
                return string.Concat(Fields.Select(f => f.Value));
            }
        }

        public FieldDescription GetField(string name)
        {
            return Fields.FirstOrDefault(f => f.Name == name);
        }

        /// <summary> Valid when every field's value is; else back to undefined. </summary>
        public void UpdateState()
        {
            bool valid = true;
            foreach (FieldDescription field in Fields)
                valid &= field.ValidateInput();
            ItemNumberGenerationState = valid ? ItemNumberGenerationState.Valid : ItemNumberGenerationState.Undefined;
        }
    }
}
