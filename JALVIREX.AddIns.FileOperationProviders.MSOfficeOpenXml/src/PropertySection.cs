/*
 * Base class for editing one XML part inside an Open XML package. A subclass passes the part's
 * relative URI and an XPath format with a {0} slot. It may also override CreatePackage,
 * CreateNewPropertyNode, CanAddNewProperty and GetValueNode. UpdateProperties loads the part and
 * checks each input property. It then calls UpdateProperty, which finds the node through the
 * XPath, rewrites or removes it, and adds Okay results. The part is written back once, and only if
 * some property changed it. A part created during this call is deleted again if nothing was
 * written to it.
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml;

namespace JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml
{
    internal class PropertySection
    {
        protected string SectionName;
        protected string SearchFormat;
        protected NameTable nt;
        protected XmlNamespaceManager nsManager;
        /// <summary>
        /// Keys are compared after lowercasing, so "Yes", "1" and "TRUE" all become "true", and
        /// "No" or "0" become "false".
        /// </summary>
        private Dictionary<string, string> m_BooleanValues = new Dictionary<string, string>() { { "true", "true" }, { "yes", "true" }, { "1", "true" }, { "false", "false" }, { "no", "false" }, { "0", "false" } };

        /// <summary>
        /// The name table is shared with the XmlDocument built in UpdateProperties, so namespace
        /// prefixes a subclass registers in nsManager resolve in XPath queries on that document.
        /// </summary>
        protected PropertySection(string sectionName, string searchFormat)
        {
            SectionName = sectionName;
            SearchFormat = searchFormat;
            nt = new NameTable();
            nsManager = new XmlNamespaceManager(nt);
        }

        public void UpdateProperties(Package filePackage, IEnumerable<FileProperty> inputFileProps, List<UpdatedFileProperty> results)
        {
            // If either list is null, nothing is read or written and no results are produced.
            if (inputFileProps == null || results == null)
            {
                return;
            }
            try
            {
                // Built on nt so the document and nsManager share atom strings for namespace
                // lookups.
                XmlDocument xDoc = new XmlDocument(nt);
                Uri sectionUri = new Uri(SectionName, UriKind.Relative);
                PackagePart part = null;
                // A missing part or unreadable stream is swallowed here. If GetPart itself failed,
                // part stays null and the creation path below takes over.
                try
                {
                    part = filePackage.GetPart(sectionUri);
                    xDoc.Load(part.GetStream());
                }
                catch
                { }
                bool newPart = false;

                // The base CreatePackage returns null. In that case the part != null block is
                // skipped and no result is recorded for any property.
                if (part == null)
                {
                    part = CreatePackage(filePackage, xDoc);
                    newPart = true;
                }

                if (part != null)
                {
                    bool saveDoc = false;
                    foreach (var inputFileProp in inputFileProps)
                    {
                        // A copy: the property is a value whose null custom value may be replaced below.
                        var propDef = inputFileProp;
                        // Null-value rules: a null that is neither Category nor custom fails at
                        // once. A custom Category becomes an empty string. A Category that is not
                        // custom, or a custom value of another type, stays null, and
                        // UpdateProperty then deletes its node.
                        if (propDef.Value == null)
                        {
                            if ((propDef.PropertyDataType != DataTypeEnum.Category) && !propDef.PropSetId.Equals(Addins.Common.Utils.PropertySetIdDefinitions.CustomPropertySetId))
                            {
                                results.Add(CreateUpdatedFileProperty(propDef, FileState.NotOkay, JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml.Resource.UpdatePropertyFailed_EmptyOrNullValue, null));
                                continue;
                            }
                            else if ((propDef.PropertyDataType == DataTypeEnum.Category) && propDef.PropSetId.Equals(Addins.Common.Utils.PropertySetIdDefinitions.CustomPropertySetId))
                            {
                                propDef.Value = string.Empty;
                            }
                        }

                        // Only non-custom System properties are checked against the definition
                        // dictionary here. When the native type is vt:int, the text must parse as
                        // an int (for example "12" passes and "12.5" fails).
                        if ((propDef.Value != null) && (!propDef.PropSetId.Equals(Addins.Common.Utils.PropertySetIdDefinitions.CustomPropertySetId)) && (propDef.PropertyDataType == DataTypeEnum.System))
                        {
                            PropertyDefinition propertyDefinition = FilePropertyManager.PropertyDefinitionDictionary.GetPropertyDefinition(propDef.PropSetId, propDef.PropId, propDef.PropertyDataType);
                            if (propertyDefinition == null)
                            {
                                results.Add(CreateUpdatedFileProperty(propDef, FileState.NotOkay, JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml.Resource.PropertyDefinitionNotFound, null));
                                continue;
                            }

                            int valInt = 0;
                            if (propertyDefinition.NativeDbType.Equals("vt:int"))
                            {
                                if (!int.TryParse(propDef.Value.ToString(), out valInt))
                                {
                                    results.Add(CreateUpdatedFileProperty(propDef, FileState.NotOkay, JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml.Resource.UpdatePropertyFailed_InvalidIntegerValue, null));
                                    continue;
                                }
                            }
                        }

                        try
                        {
                            // A false return (nothing changed) adds no result, so that property is
                            // simply missing from results.
                            if (UpdateProperty(xDoc, propDef, results) == true)
                            {
                                saveDoc = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Exceptions thrown while converting or writing, such as an
                            // unrecognised boolean, are recorded per property with the exception
                            // attached, and the loop moves on to the next input.
                            results.Add(CreateUpdatedFileProperty(propDef, FileState.NotOkay, string.Empty, ex));
                        }

                    }

                    if (saveDoc)
                    {
                        // FileMode.Create replaces the part's old content. The encoding writes
                        // UTF-8 without a byte-order mark.
                        StreamWriter partWriter = new StreamWriter(part.GetStream(FileMode.Create, FileAccess.Write), new System.Text.UTF8Encoding(false));
                        xDoc.Save(partWriter);
                        partWriter.Close();
                    }
                    else if (newPart)
                    {
                        // Removes the part created above, so a run that changes nothing does not
                        // leave an extra part in the package.
                        part.Package.DeletePart(part.Uri);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the per-property try are only logged. Results already added
                // stay in the list.
                Logging.LogException(ex);
            }
        }

        /// <summary>
        /// By default a property can be added only if the definition dictionary knows it.
        /// GetKnownPropertySearchString supplies that check.
        /// </summary>
        protected virtual bool CanAddNewProperty(FileProperty fileProperty)
        {
            string searchString;
            if (GetKnownPropertySearchString(fileProperty, out searchString))
                return true;
            return false;
        }

        /// <summary>
        /// The base class never creates nodes, so missing properties are added only by subclasses
        /// that override this.
        /// </summary>
        protected virtual bool CreateNewPropertyNode(XmlDocument xDoc, FileProperty fileProperty)
        {
            //default behaviour is to return false
            //Subclass should override this method.
            return false;
        }

        protected virtual PackagePart CreatePackage(Package filePackage, XmlDocument xDoc)
        {
            //default behaviour is to return null. Doesn't allow new part to be created
            //Subclass should override this method.
            return null;
        }

        /// <summary>
        /// Wraps the property with its outcome. description and ex may be empty or null.
        /// </summary>
        private UpdatedFileProperty CreateUpdatedFileProperty(FileProperty propDef, FileState status, string description, Exception ex)
        {
            return new UpdatedFileProperty(propDef, status, description, ex);
        }

        /// <summary>
        /// Maps a property to an Open XML variant type name and its text. YesNo "no" gives vt:bool
        /// "false". DateTime gives vt:filetime in UTC sortable form with a trailing Z, such as
        /// 2020-01-02T03:04:05Z. System "42" gives vt:i4 "42", and "1.5" gives vt:r8 "1.5". Any
        /// other type gives vt:lpwstr with Convert.ToString. Blank or whitespace values are allowed
        /// only for Category, which returns vt:lpwstr with empty text; every other type throws.
        /// </summary>
        protected void GetDataTypeAndValue(FileProperty fileProperty, out string propertyTypeName, out string propertyValueString)
        {
            propertyTypeName = "vt:lpwstr";
            propertyValueString = string.Empty;
            string strValue = (fileProperty.Value == null) ? string.Empty : fileProperty.Value.ToString();
            if (string.IsNullOrWhiteSpace(strValue))
            {
                if (fileProperty.PropertyDataType == DataTypeEnum.Category)
                {
                    return;
                }
                throw new Exception(JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml.Resource.UpdatePropertyFailed_EmptyOrNullValue);
            }

            if (fileProperty.PropertyDataType == DataTypeEnum.YesNo)
            {
                propertyTypeName = "vt:bool";
                if (m_BooleanValues.ContainsKey(strValue.ToLower()))
                {
                    propertyValueString = m_BooleanValues[strValue.ToLower()];
                    return;
                }
                throw new Exception(JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml.Resource.StringBooleanNotRecognized);
            }
            else if (fileProperty.PropertyDataType == DataTypeEnum.DateTime)
            {
                propertyTypeName = "vt:filetime";
                propertyValueString = string.Format("{0:s}Z", Convert.ToDateTime(fileProperty.Value).ToUniversalTime());
                return;
            }
            else if (fileProperty.PropertyDataType == DataTypeEnum.System)
            {
                int valInt = 0;
                double valDouble = 0;
                // The int check runs first, so integral text never becomes vt:r8. Text that parses
                // as neither int nor double throws FormatException.
                if (fileProperty.Value != null && int.TryParse(fileProperty.Value.ToString(), out valInt))
                {
                    propertyTypeName = "vt:i4";
                    propertyValueString = XmlConvert.ToString(valInt);
                    return;
                }
                else if (fileProperty.Value != null && double.TryParse(fileProperty.Value.ToString(), out valDouble))
                {
                    propertyTypeName = "vt:r8";
                    propertyValueString = XmlConvert.ToString(valDouble);
                    return;
                }
                else
                {
                    throw new FormatException();
                }
            }
            else if (fileProperty.PropertyDataType == DataTypeEnum.Thumbnail)
            {
                throw new Exception(JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml.Resource.UpdatePropertyFailed_UpdateNotSupported);
            }

            propertyTypeName = "vt:lpwstr";
            propertyValueString = Convert.ToString(fileProperty.Value);
        }

        /// <summary>
        /// Scans the whole definition dictionary for an entry whose set id, property id and data
        /// type all match. Its key is the node name placed in SearchFormat. With no match,
        /// FirstOrDefault returns a default pair whose Key is null, so the method reports false and
        /// leaves the search string empty.
        /// </summary>
        protected bool GetKnownPropertySearchString(FileProperty fileProperty, out string searchString)
        {
            searchString = string.Empty;
            var propDefinition = FilePropertyManager.PropertyDefinitionDictionary.FirstOrDefault(
                x => x.Value.PropertySetId.Equals(fileProperty.PropSetId) && x.Value.PropertyId.Equals(fileProperty.PropId) && x.Value.DataType.Equals(fileProperty.PropertyDataType));

            if (propDefinition.Key != null)
            {
                searchString = propDefinition.Key;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hook that lets a subclass point at the child element that holds the typed value. The
        /// base class treats the property node itself as the value node.
        /// </summary>
        protected virtual XmlNode GetValueNode(XmlNode xNode)
        {
            return xNode;
        }

        /// <summary>
        /// Returns false when the hook finds no value node, so nothing is counted as changed.
        /// </summary>
        protected bool SetPropertyValue(XmlNode xNode, string value)
        {
            xNode = GetValueNode(xNode);
            if (xNode != null)
            {
                xNode.InnerText = value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only when the XML changed, and in that case also adds an Okay result. A
        /// null Value removes the existing node. A missing node is created only when
        /// CanAddNewProperty allows it.
        /// </summary>
        private bool UpdateProperty(XmlDocument xDoc, FileProperty fileProperty, List<UpdatedFileProperty> results)
        {
            bool hasChangedDocument = false;

            string searchString;
            if (GetKnownPropertySearchString(fileProperty, out searchString))
            {
                searchString = string.Format(SearchFormat, searchString);
            }
            else
            {
                // If not found in dictionary use as is
                searchString = string.Format(SearchFormat, fileProperty.PropId);
            }

            XmlNode propNode = null;
            try
            {
                propNode = xDoc.SelectSingleNode(searchString, nsManager);
            }
            catch (Exception)
            {
                return false;
            }
            if (propNode != null)
            {
                if (fileProperty.Value != null)
                {
                    string newType;
                    string newValue;
                    GetDataTypeAndValue(fileProperty, out newType, out newValue);

                    XmlNode valueNode = GetValueNode(propNode);
                    // Type names are compared case-insensitively. On a mismatch, a known property
                    // is removed and rebuilt so the node carries the new type. An unknown one only
                    // has its text replaced under the old type element.
                    if (string.Compare(newType, valueNode.Name, true) != 0)
                    {
                        if (CanAddNewProperty(fileProperty))
                        {
                            propNode.ParentNode.RemoveChild(propNode);
                            propNode = null;
                            hasChangedDocument = CreateNewPropertyNode(xDoc, fileProperty);
                        }
                        else
                        {
                            hasChangedDocument = SetPropertyValue(propNode, newValue);
                        }
                    }

                    else
                    {
                        hasChangedDocument = SetPropertyValue(propNode, newValue);
                    }

                }
                else
                {
                    // Deleting the node for a null value counts as a successful change.
                    propNode.ParentNode.RemoveChild(propNode);
                    propNode = null;
                    hasChangedDocument = true;
                }
            }
            else
            {
                // A node that was not found and cannot be added leaves the document untouched and
                // adds no result.
                if (CanAddNewProperty(fileProperty))
                {
                    hasChangedDocument = CreateNewPropertyNode(xDoc, fileProperty);
                }
            }

            if (hasChangedDocument)
            {
                results.Add(CreateUpdatedFileProperty(fileProperty, FileState.Okay, string.Empty, null));
            }

            return hasChangedDocument;
        }
    }
}
