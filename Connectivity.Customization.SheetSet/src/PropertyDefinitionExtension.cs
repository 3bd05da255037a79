/*
 * Replaces the icons and thumbnails a property service returns for sheet set folders and sheet set
 * data files. DecoratePropertyDefinitions makes EntityIcon and Thumbnail depend on the TypeTag
 * property, and ClientFileName depend on EntityIcon. After values are fetched,
 * PostGetPropertyValues passes each entity to GetImageInfoForEntity. For folders, that method
 * picks an image from the TypeTag value and lock state through GetImageInfo; for file versions, it
 * picks a large image from the file extension. Icons are stored as ImageInfo and thumbnails as
 * image bytes, while the load and pre-fetch hooks add nothing.
 */
using Autodesk.DataManagement.Client.Framework.Internal;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Services;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using System;
using System.Collections.Generic;
using System.Drawing;
using Folder = Connectivity.Services.Document.Folder;
using Image = System.Drawing.Image;

namespace Connectivity.Customization.SheetSet
{
    public class PropertyDefinitionExtension : IPropertyDefinitionExtension
    {
        /// <summary>
        /// Extensions are kept in upper case because they are compared with the upper-cased
        /// extension of the file name.
        /// </summary>
        private class DataFileExtention
        {
            public const string SubSet = ".DSU";
            public const string Sheet = ".DSH";
            public const string SheetSet = ".DSS";
        }

        /// <summary>
        /// Separates the type caption from the data-file caption in the large file image labels.
        /// </summary>
        private const string WHITESPACE = " ";
        /// <summary>
        /// System name of the property whose value names the folder type; GetImageInfo upper-cases
        /// and trims it before matching it against SheetSetFolderTypes.
        /// </summary>
        private const string customIconProperty = "TypeTag";

        /// <summary>
        /// Each dependency is added only when both definitions exist; EntityIcon and Thumbnail are
        /// looked up with ContainsKey first.
        /// </summary>
        public void DecoratePropertyDefinitions(RequestContext reqContext, PropertyDefinitionDictionary propDefs)
        {
            PropertyDefinition entityIcon = null;

            if (propDefs.ContainsKey("EntityIcon"))
            {
                entityIcon = propDefs["EntityIcon"];
            }

            if (entityIcon != null)
            {
                if (propDefs.ContainsKey(customIconProperty))
                {
                    entityIcon.Dependencies.Add(propDefs[customIconProperty]);
                }
            }

            PropertyDefinition thumbnail = null;
            if (propDefs.ContainsKey("Thumbnail"))
            {
                thumbnail = propDefs["Thumbnail"];
            }

            if (thumbnail != null)
            {
                if (propDefs.ContainsKey(customIconProperty))
                {
                    thumbnail.Dependencies.Add(propDefs[customIconProperty]);
                }
            }

            // The ClientFileName link is added only when EntityIcon was found above.
            PropertyDefinition clientFileName = propDefs["ClientFileName"];
            if (clientFileName != null)
            {
                if (entityIcon != null)
                {
                    clientFileName.Dependencies.Add(entityIcon);
                }
            }
        }


        /// <summary>
        /// Returns an empty list, so this extension defines no property definitions of its own.
        /// </summary>
        public List<PropertyDefinition> LoadLocalPropertyDefinitions(RequestContext reqContext, PropertyDefinitionDictionary existingPropDefs)
        {
            return new List<PropertyDefinition>();
        }

        /// <summary>
        /// Left empty; all replacement happens in PostGetPropertyValues once values exist.
        /// </summary>
        public void PreGetPropertyValues(RequestContext rContext, IEntity parentFolder, List<IEntity> entities, PropertyDefinitionDictionary propDefs, PropertyValues resultValues)
        {
        }

        /// <summary>
        /// Gets the image information for an entity in the properties.
        /// </summary>
        private ImageInfo GetImageInfoForEntity(IEntity entity, PropertyValues propertyValues, bool largeImage)
        {
            bool locked = false;
            ImageInfo imageInfo = null;
            // Values already gathered for this entity; if it has none, the loop does not run and
            // the method returns null.
            var entityProperties = propertyValues.GetValues(entity);

            foreach (var propertyDefinition in entityProperties.Keys)
            {
                // For a folder, only the TypeTag key matters and a null value moves on to the next
                // key. For example, a locked folder whose TypeTag is " subset " gets the locked
                // subset image. If no key yields an image, the result stays null.
                Folder folder = entity as Folder;
                if (folder != null)
                {
                    if (propertyDefinition.SystemName != customIconProperty)
                        continue;

                    locked = folder.Locked;

                    var propertyValue = entityProperties[propertyDefinition];
                    if (propertyValue.Value == null)
                        continue;
                    imageInfo = GetImageInfo(propertyValue.Value.ToString(), locked, largeImage);
                    break;
                }

                // For a file version, only large images are produced, and the loop stops at its
                // first key. The result therefore depends only on the file name, and small icons
                // for files stay null.
                FileVersion fileVersion = entity as FileVersion;

                if (fileVersion != null)
                {
                    if (largeImage)
                    {
                        imageInfo = GetLargeImageInfoBasedOnFileExtension(fileVersion);
                        break;
                    }
                }
            }
            return imageInfo;
        }

        private ImageInfo GetLargeImageInfoBasedOnFileExtension(FileVersion file)
        {
            // For "A.dss", the extension ".dss" becomes ".DSS" and matches the sheet set data file
            // image; unrecognized extensions fall to default and give null.
            string extenstion = System.IO.Path.GetExtension(file.Name);
            switch (extenstion.ToUpper())
            {
                case DataFileExtention.SheetSet:
                    return new ImageInfo(Resource.ID_SHEET_SET + WHITESPACE + Resource.ID_DATA_FILE, Resource.file_128_DSS);
                case DataFileExtention.SubSet:
                    return new ImageInfo(Resource.ID_SUBSET + WHITESPACE + Resource.ID_DATA_FILE, Resource.file_128_dsu);
                case DataFileExtention.Sheet:
                    return new ImageInfo(Resource.ID_SHEET + WHITESPACE + Resource.ID_DATA_FILE, Resource.file_128_dsh);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets the image information for a given Sheet Set folder type.
        /// </summary>
        private ImageInfo GetImageInfo(string propertyValue, bool locked, bool largeIcon)
        {
            // Upper-casing and trimming makes " sheetset_deleted " match DeletedSheetSet. The
            // deleted types ignore the locked flag.
            string folderType = propertyValue.ToUpper().Trim();

            // Large 128-pixel images are used for thumbnails and small images for entity icons, as
            // chosen by the caller's largeIcon argument.
            if (largeIcon)
            {
                switch (folderType)
                {
                    case SheetSetFolderTypes.SheetSet:
                        if (locked)
                            return new ImageInfo(Resource.ID_SHEET_SET + " " + Resource.ID_LOCKED, Resource.LargeFolder_SheetSet128_locked);
                        else
                            return new ImageInfo(Resource.ID_SHEET_SET, Resource.LargeFolder_SheetSet128);

                    case SheetSetFolderTypes.Subset:
                        if (locked)
                            return new ImageInfo(Resource.ID_SUBSET + " " + Resource.ID_LOCKED, Resource.LargeFolder_SheetSubSet128_locked);
                        else
                            return new ImageInfo(Resource.ID_SUBSET, Resource.LargeFolder_SheetSubSet128);

                    case SheetSetFolderTypes.DeletedSheetSet:
                        return new ImageInfo(Resource.ID_SHEET_SET + " " + Resource.ID_DELETED, Resource.LargeFolder_SheetSet128_deleted);

                    case SheetSetFolderTypes.DeletedSubset:
                        return new ImageInfo(Resource.ID_SUBSET + " " + Resource.ID_DELETED, Resource.LargeFolder_SubSet128_deleted);


                    // An unrecognized folder type gives null, so the caller leaves the property
                    // value unchanged.
                    default:
                        return null;
                }
            }
            else
            {
                switch (folderType)
                {
                    case SheetSetFolderTypes.SheetSet:
                        if (locked)
                            return new ImageInfo(Resource.ID_SHEET_SET + " " + Resource.ID_LOCKED, Resource.sheetset_Locked);
                        else
                            return new ImageInfo(Resource.ID_SHEET_SET, Resource.sheetset);

                    case SheetSetFolderTypes.Subset:
                        if (locked)
                            return new ImageInfo(Resource.ID_SUBSET + " " + Resource.ID_LOCKED, Resource.subset_locked);
                        else
                            return new ImageInfo(Resource.ID_SUBSET, Resource.subset);

                    case SheetSetFolderTypes.DeletedSheetSet:
                        return new ImageInfo(Resource.ID_SHEET_SET + " " + Resource.ID_DELETED, Resource.sheetset_deleted);

                    case SheetSetFolderTypes.DeletedSubset:
                        return new ImageInfo(Resource.ID_SUBSET + " " + Resource.ID_DELETED, Resource.subset_deleted);


                    default:
                        return null;
                }
            }
        }

        public void PostGetPropertyValues(RequestContext rContext, IEntity parentFolder,
            List<IEntity> entities, PropertyDefinitionDictionary propDefs, PropertyValues resultValues)
        {
            // Two separate passes run: EntityIcon with small images and Thumbnail with large ones.
            // Each pass runs only if its definition was requested.
            bool entityIconProperty = propDefs.ContainsKey("EntityIcon");

            if (entityIconProperty)
            {
                foreach (var entity in entities)
                {
                    ImageInfo imageInfo = GetImageInfoForEntity(entity, resultValues, false);

                    if (imageInfo != null)
                    {
                        // The ImageInfo itself is stored as the icon value, replacing whatever
                        // value was fetched.
                        resultValues.SetValue(entity,
                           propDefs["EntityIcon"],
                           imageInfo);
                    }
                }
            }

            bool thumbnailProperty = propDefs.ContainsKey("Thumbnail");
            if (thumbnailProperty)
            {
                foreach (var entity in entities)
                {
                    ImageInfo imageInfo = GetImageInfoForEntity(entity, resultValues, true);
                    if (imageInfo != null)
                    {
                        // A new PropertyUtils is built for each entity that gets an image, and the
                        // Thumbnail definition is looked up by name through the request context
                        // rather than taken from propDefs.
                        PropertyUtils propUtils = new PropertyUtils(rContext);
                        PropertyDefinition thumbnailpropDef =
                            propUtils.GetPropertyDefinition("Thumbnail");

                        resultValues.SetValue(entity,
                          thumbnailpropDef,
                          ImageUtils.ImageToBytes(imageInfo.Image));
                    }
                }
            }
        }

        /// <summary>
        /// These values are compared with the upper-cased, trimmed TypeTag value, so they must stay
        /// in upper case to ever match.
        /// </summary>
        public class SheetSetFolderTypes
        {
            /// <summary>
            /// This represents a sheet set.
            /// </summary>
            public const string SheetSet = "SHEETSET";

            /// <summary>
            /// This represents a subset folder.
            /// </summary>
            public const string Subset = "SUBSET";

            /// <summary>
            /// This represents a deleted folder of a sheet set.
            /// </summary>
            public const string DeletedSheetSet = "SHEETSET_DELETED";

            /// <summary>
            /// This represents a deleted subset folder.
            /// </summary>
            public const string DeletedSubset = "SUBSET_DELETED";
        }
    }
}
