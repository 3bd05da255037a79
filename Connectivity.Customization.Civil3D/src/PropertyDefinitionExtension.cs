/*
 * Supplies the icon and thumbnail values for Civil 3D data entities by turning each entity's
 * TypeTag property value into a label and an image. DecoratePropertyDefinitions first makes
 * EntityIcon and Thumbnail depend on TypeTag, and ClientFileName depend on EntityIcon. After the
 * values for a batch of entities have been fetched, PostGetPropertyValues asks
 * GetImageInfoForEntity for each entity. GetImageInfoForEntity finds the TypeTag value and passes
 * it, with the folder lock state and the wanted size, to GetImageInfo, which chooses the label and
 * image. An unknown or missing tag gives null, and the fetched value is then left as it was. No
 * state is kept between calls apart from constants.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Autodesk.DataManagement.Client.Framework.Internal;
using Connectivity.Request.Document;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Services;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Request.Runtime;

using VFolder = Connectivity.Services.Document.Folder;

namespace Connectivity.Customization.Civil3D
{
	/// <summary>
	/// Hooks into property definition setup and into value retrieval. Only
	/// DecoratePropertyDefinitions and PostGetPropertyValues change anything; the load and
	/// pre-fetch hooks leave the definitions and values as they are.
	/// </summary>
	public class PropertyDefinitionExtension : IPropertyDefinitionExtension
	{
		/// <summary>
		/// String tags matched against the TypeTag value in GetImageInfo. Each item kind has a
		/// plain tag plus _DELETED and _NOT_SHARED variants, so the item's state comes from the tag
		/// itself. Each folder kind has a single tag, and its locked state is read from the folder
		/// entity instead.
		/// </summary>
		public class C3DObjectTypes
		{
			//BELRETEC Objects
			public const string BelretecDbAlignment = "AECCDBALIGNMENT";
			/// <summary>
			/// The _DELETED and _NOT_SHARED variants share the plain tag's label in GetImageInfo,
			/// with ID_DELETED or ID_NOT_SHARED appended after a space, and each variant has its
			/// own image.
			/// </summary>
			public const string BelretecDbAlignment_Deleted = "AECCDBALIGNMENT_DELETED";
			public const string BelretecDbAlignment_Not_Shared = "AECCDBALIGNMENT_NOT_SHARED";

			/// <summary>
			/// Miscellaneous alignment tags map to the AECCL_STR_ALIGN_TYPE_UTILITY label and to
			/// the utility alignment images.
			/// </summary>
			public const string BelretecDbAlignmentMisc = "AECCDBALIGNMENTMISC";
			public const string BelretecDbAlignmentMisc_Deleted = "AECCDBALIGNMENTMISC_DELETED";
			public const string BelretecDbAlignmentMisc_Not_Shared = "AECCDBALIGNMENTMISC_NOT_SHARED";

			/// <summary>
			/// Offset and curb return alignment tags take their labels from the
			/// AECCB_STR_ATOM_ALIGN_TYPE_* resources rather than from the AECCL_ ones used by the
			/// centerline, miscellaneous and rail tags.
			/// </summary>
			public const string BelretecDbAlignmentOffset = "AECCDBALIGNMENTOFFSET";
			public const string BelretecDbAlignmentOffset_Deleted = "AECCDBALIGNMENTOFFSET_DELETED";
			public const string BelretecDbAlignmentOffset_Not_Shared = "AECCDBALIGNMENTOFFSET_NOT_SHARED";

			public const string BelretecDbAlignmentCurbReturn = "AECCDBALIGNMENTCURBRETURN";
			public const string BelretecDbAlignmentCurbReturn_Deleted = "AECCDBALIGNMENTCURBRETURN_DELETED";
			public const string BelretecDbAlignmentCurbReturn_Not_Shared = "AECCDBALIGNMENTCURBRETURN_NOT_SHARED";

			/// <summary>
			/// These tags map to the AECCUIL_STR_PROFILE label and to the profile images, not to an
			/// alignment label.
			/// </summary>
			public const string BelretecDbVAlignment = "AECCDBVALIGNMENT";
			public const string BelretecDbVAlignment_Deleted = "AECCDBVALIGNMENT_DELETED";
			public const string BelretecDbVAlignment_Not_Shared = "AECCDBVALIGNMENT_NOT_SHARED";

			/// <summary>
			/// TIN and grid surface tags each have their own label and image set. The surfaces
			/// folder reuses the TIN images in the small size.
			/// </summary>
			public const string BelretecDbSurfaceTin = "AECCDBSURFACETIN";
			public const string BelretecDbSurfaceTin_Deleted = "AECCDBSURFACETIN_DELETED";
			public const string BelretecDbSurfaceTin_Not_Shared = "AECCDBSURFACETIN_NOT_SHARED";

			public const string BelretecDbSurfaceGrid = "AECCDBSURFACEGRID";
			public const string BelretecDbSurfaceGrid_Deleted = "AECCDBSURFACEGRID_DELETED";
			public const string BelretecDbSurfaceGrid_Not_Shared = "AECCDBSURFACEGRID_NOT_SHARED";

			/// <summary>
			/// These tags map to the AECCUIN_STR_PIPE_NETWORK label. They are separate from the
			/// pressure network tags further down, which use their own label and images.
			/// </summary>
			public const string BelretecDbNetwork = "AECCDBNETWORK";
			public const string BelretecDbNetwork_Deleted = "AECCDBNETWORK_DELETED";
			public const string BelretecDbNetwork_Not_Shared = "AECCDBNETWORK_NOT_SHARED";

			/// <summary>
			/// View frame group tags take their label from
			/// AECCPP_STR_DISPLAYNAME_AECCDBVIEWFRAMEGROUP.
			/// </summary>
			public const string BelretecDbViewFrameGroup = "AECCDBVIEWFRAMEGROUP";
			public const string BelretecDbViewFrameGroup_Deleted = "AECCDBVIEWFRAMEGROUP_DELETED";
			public const string BelretecDbViewFrameGroup_Not_Shared = "AECCDBVIEWFRAMEGROUP_NOT_SHARED";

			/// <summary>
			/// Rail alignment tags use the AECCL_STR_ALIGN_TYPE_RAIL label. Their folder tag is
			/// AECCFOLDERALIGNMENTSRAIL in the folder block below.
			/// </summary>
			public const string BelretecDbAlignmentRail = "AECCDBALIGNMENTRAIL";
			public const string BelretecDbAlignmentRail_Deleted = "AECCDBALIGNMENTRAIL_DELETED";
			public const string BelretecDbAlignmentRail_Not_Shared = "AECCDBALIGNMENTRAIL_NOT_SHARED";

			//BELRETEC Folders

			public const string BelretecFolderProject = "AECCFOLDERPROJECT";
			/// <summary>
			/// From here on, folder tags choose between a locked and an unlocked image using the
			/// folder entity's Locked flag. A few item tags for pressure networks, corridors and
			/// sample line groups are mixed into this block.
			/// </summary>
			public const string BelretecFolderCivil3DData = "AECCFOLDERCIVIL3DDATA";
			public const string BelretecFolderPoints = "AECCFOLDERPOINTS";
			public const string BelretecFolderSurveyDatabase = "AECCFOLDERSURVEYDATABASE";
			public const string BelretecFolderAlignments = "AECCFOLDERALIGNMENTS";
			public const string BelretecFolderAlignmentsCenterLine = "AECCFOLDERALIGNMENTSCENTERLINE";
			public const string BelretecFolderAlignmentsMiscellaneous = "AECCFOLDERALIGNMENTSMISCELLANEOUS";
			public const string BelretecFolderAlignmentsOffset = "AECCFOLDERALIGNMENTSOFFSET";
			public const string BelretecFolderAlignmentsCurbReturn = "AECCFOLDERALIGNMENTSCURBRETURN";
			public const string BelretecFolderProfiles = "AECCFOLDERPROFILES";
			public const string BelretecFolderPipeNetworks = "AECCFOLDERPIPENETWORKS";
			public const string BelretecFolderViewFrameGroups = "AECCFOLDERVIEWFRAMEGROUPS";
			public const string BelretecFolderSurfaces = "AECCFOLDERSURFACES";
			public const string BelretecFolderAlignmentsRail = "AECCFOLDERALIGNMENTSRAIL";
			public const string BelretecFolderPressurePipeNetworks = "AECCFOLDERPRESSUREPIPENETWORKS";
			/// <summary>
			/// These item tags sit among the folder tags, but GetImageInfo matches them by value
			/// only. They behave like the other item tags: the state is in the tag and the lock
			/// flag is ignored.
			/// </summary>
			public const string BelretecDbPressurePipeNetwork = "AECCDBPRESSUREPIPENETWORK";
			public const string BelretecDbPressurePipeNetwork_Not_Shared = "AECCDBPRESSUREPIPENETWORK_NOT_SHARED";
			public const string BelretecDbPressurePipeNetwork_Deleted = "AECCDBPRESSUREPIPENETWORK_DELETED";
			/// <summary>
			/// Corridors get one folder tag and three item tags. They follow the same folder and
			/// item rules as the alignment and surface kinds.
			/// </summary>
			public const string BelretecFolderCorridors = "AECCFOLDERCORRIDORS";
			public const string BelretecDbCorridor = "AECCDBCORRIDOR";
			public const string BelretecDbCorridor_Deleted = "AECCDBCORRIDOR_DELETED";
			public const string BelretecDbCorridor_Not_Shared = "AECCDBCORRIDOR_NOT_SHARED";

			/// <summary>
			/// For sample line group tags, GetImageInfo uses literal English labels instead of
			/// Resource strings; only the images and the state suffixes come from Resource.
			/// </summary>
			public const string BelretecFolderSampleLineGroups = "AECCFOLDERSAMPLELINEGROUPS";
			public const string BelretecDbSampleLineGroup = "AECCDBSAMPLELINEGROUP";
			public const string BelretecDbSampleLineGroup_Deleted = "AECCDBSAMPLELINEGROUP_DELETED";
			public const string BelretecDbSampleLineGroup_Not_Shared = "AECCDBSAMPLELINEGROUP_NOT_SHARED";
		}

		#region Icons PropertyDef

		/// <summary>
		/// Separator placed between a base label and its locked, deleted or not-shared suffix. For
		/// example, the TIN surface label, then " ", then ID_DELETED.
		/// </summary>
		private const string WHITESPACE = " ";
		/// <summary>
		/// System name of the property whose value selects the image. It is used as a key into the
		/// definition dictionary and is also compared with PropertyDefinition.SystemName in
		/// GetImageInfoForEntity.
		/// </summary>
		private const string customIconProperty = "TypeTag";

		/// <summary>
		/// Links definitions so that requesting an icon or thumbnail also brings in TypeTag. Each
		/// TypeTag link is added only when both the dependent definition and TypeTag are present in
		/// propDefs. Otherwise the method leaves that definition untouched.
		/// </summary>
		public void DecoratePropertyDefinitions(RequestContext reqContext, PropertyDefinitionDictionary propDefs)
		{
			//Add any additional dependancies
			PropertyDefinition entityIconPropDef = null;
			// EntityIcon is checked with ContainsKey first. If it is absent, entityIconPropDef
			// stays null, which skips both the TypeTag link here and the ClientFileName link
			// further down.
			if (propDefs.ContainsKey("EntityIcon"))
			{
				entityIconPropDef = propDefs["EntityIcon"];
			}
			if (entityIconPropDef != null)
			{
				if (propDefs.ContainsKey(customIconProperty))
				{
					// Making the icon depend on TypeTag puts the tag among the values that
					// PostGetPropertyValues reads through GetImageInfoForEntity when it picks the
					// small icon.
					entityIconPropDef.Dependencies.Add(propDefs[customIconProperty]);
				}
			}

			// Same pattern as for EntityIcon, for the large-image property. Thumbnail and
			// EntityIcon are handled separately, so either can be linked without the other.
			PropertyDefinition thumbnailPropDef = null;
			if (propDefs.ContainsKey("Thumbnail"))
			{
				thumbnailPropDef = propDefs["Thumbnail"];
			}
			if (thumbnailPropDef != null)
			{
				if (propDefs.ContainsKey(customIconProperty))
				{
					// Without this link, the thumbnail step in PostGetPropertyValues has no
					// TypeTag value to match, and it leaves the thumbnail unchanged.
					thumbnailPropDef.Dependencies.Add(propDefs[customIconProperty]);
				}
			}

			PropertyDefinition clientFileNamePropDef = propDefs["ClientFileName"];
			// The file name link is added only when an EntityIcon definition was found above. This
			// builds a chain: ClientFileName depends on EntityIcon, which depends on TypeTag when
			// that definition exists.
			if (clientFileNamePropDef != null && entityIconPropDef != null)
			{
				clientFileNamePropDef.Dependencies.Add(entityIconPropDef);
			}

		}

		/// <summary>
		/// Contributes no local definitions of its own. The returned list is new and always empty,
		/// so only the existing definitions take part.
		/// </summary>
		public List<PropertyDefinition> LoadLocalPropertyDefinitions(RequestContext reqContext, PropertyDefinitionDictionary existingPropDefs)
		{
			List<PropertyDefinition> retVal = new List<PropertyDefinition>();

			return retVal;
		}

		/// <summary>
		/// Does nothing before values are fetched. All icon logic runs afterwards in
		/// PostGetPropertyValues, once TypeTag values are present in resultValues.
		/// </summary>
		public void PreGetPropertyValues(RequestContext rContext, IEntity parentFolder, List<IEntity> entities, PropertyDefinitionDictionary propDefs, PropertyValues resultValues)
		{
		}

		/// <summary>
		/// Finds the TypeTag value among the values fetched for one entity and turns it into an
		/// ImageInfo. Returns null when the entity has no TypeTag entry, when every TypeTag value
		/// is null, or when GetImageInfo does not recognize the tag.
		/// </summary>
		private ImageInfo GetImageInfoForEntity(IEntity entity, PropertyValues propertyValues, bool largeImage)
		{
			// Starts as unlocked. Only a folder entity can change this, so non-folder entities
			// always reach GetImageInfo with locked set to false.
			bool locked = false;
			ImageInfo imageInfo = null;

			// The scan covers every definition fetched for this entity, because the match is made
			// on SystemName rather than on a dictionary key.
			Dictionary<PropertyDefinition, PropertyValue> valsForEnt = propertyValues.GetValues(entity);
			foreach (PropertyDefinition pDef in valsForEnt.Keys)
			{
				if (pDef.SystemName == customIconProperty)
				{
					// Only folder entities carry a lock state. For files and any other entity
					// type, GetImageInfo therefore always takes the unlocked branch for folder
					// tags.
					if (entity is VFolder)
					{
						locked = ((VFolder)entity).Locked;
					}

					PropertyValue pVal = valsForEnt[pDef];
					// A null TypeTag value is skipped and the scan goes on. The first non-null
					// value is used and ends the loop, even when GetImageInfo returns null for it.
					if (pVal.Value != null)
					{
						// ToString is applied to whatever object the property holds. A tag stored
						// in another type still matches only if its text equals one of the
						// constants once upper-cased and trimmed.
						imageInfo = GetImageInfo(pVal.Value.ToString(), locked, largeImage);
						break;
					}
				}
			}

			// Null here tells PostGetPropertyValues to leave the entity's fetched value unchanged.
			return imageInfo;
		}

		/// <summary>
		/// Maps a tag to a label and an image. largeImage selects one of two switches that list the
		/// same tags. Folder cases use locked to choose the locked label and image. Item cases
		/// ignore locked because the deleted or not-shared state is part of the tag. Any tag not
		/// listed gives null.
		/// </summary>
		private ImageInfo GetImageInfo(string propertyValue, bool locked, bool largeImage)
		{
			// The tag is upper-cased and trimmed before matching, so " aeccdbsurfacetin " and
			// "BelretecDbSurfaceTin" both hit the AECCDBSURFACETIN case. The constants in
			// C3DObjectTypes must therefore stay upper case with no surrounding spaces, or their
			// cases can never match.
			string typeTag = propertyValue.ToUpper().Trim();

			// This branch uses the 128x128 resources and the other branch uses the small ones. A
			// tag added to only one switch appears in only that size and gives null in the other.
			if (largeImage)
			{
				switch (typeTag)
				{
					// Folders
					case C3DObjectTypes.BelretecFolderProject:
						// For a locked project folder, the label becomes AECCUIL_STR_PROJECT, a
						// space and ID_LOCKED, paired with the locked 128x128 image. An unlocked
						// folder gets the bare label.
						if (locked)
						{
							return new ImageInfo(Resource.AECCUIL_STR_PROJECT + WHITESPACE + Resource.ID_LOCKED, Resource.ProjectFolder_128x128_Locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCUIL_STR_PROJECT, Resource.ProjectFolder_128x128);
						}
					case C3DObjectTypes.BelretecFolderCivil3DData:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_CIVIL_3D_DATA + WHITESPACE + Resource.ID_LOCKED, Resource.C3DDataFolder_128x128_Locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_CIVIL_3D_DATA, Resource.C3DDataFolder_128x128);
						}
					case C3DObjectTypes.BelretecFolderPoints:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_POINTS + WHITESPACE + Resource.ID_LOCKED, Resource.PointsFolder_128x128_Locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_POINTS, Resource.PointsFolder_128x128);
						}
					case C3DObjectTypes.BelretecFolderSurveyDatabase:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_SURVEY_DATABASE + WHITESPACE + Resource.ID_LOCKED, Resource.SurveyFolder_128x128_Locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_SURVEY_DATABASE, Resource.SurveyFolder_128x128);
						}
					case C3DObjectTypes.BelretecFolderAlignments:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_ALIGNMENTS + WHITESPACE + Resource.ID_LOCKED, Resource.AlignmentsFolder_128x128_Locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_ALIGNMENTS, Resource.AlignmentsFolder_128x128);
						}
					// The centerline alignments folder reuses the general alignments folder images
					// in both states. Only its label differs from the AECCFOLDERALIGNMENTS case.
					case C3DObjectTypes.BelretecFolderAlignmentsCenterLine:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_CENTERLINE_ALIGNMENTS + WHITESPACE + Resource.ID_LOCKED, Resource.AlignmentsFolder_128x128_Locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_CENTERLINE_ALIGNMENTS, Resource.AlignmentsFolder_128x128);
						}
					case C3DObjectTypes.BelretecFolderAlignmentsMiscellaneous:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_MISCELLANEOUS_ALIGNMENTS + WHITESPACE + Resource.ID_LOCKED, Resource.UtilitiesAlignmentsFolder_128x128_Locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_MISCELLANEOUS_ALIGNMENTS, Resource.UtilitiesAlignmentsFolder_128x128);
						}
					case C3DObjectTypes.BelretecFolderAlignmentsOffset:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_OFFSET_ALIGNMENTS + WHITESPACE + Resource.ID_LOCKED, Resource.OffsetAlignmentsFolder_128x128_Locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_OFFSET_ALIGNMENTS, Resource.OffsetAlignmentsFolder_128x128);
						}
					case C3DObjectTypes.BelretecFolderAlignmentsCurbReturn:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_CURB_RETURN_ALIGNMENTS + WHITESPACE + Resource.ID_LOCKED, Resource.CurbReturnAlignmentsFolder_128x128_Locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_CURB_RETURN_ALIGNMENTS, Resource.CurbReturnAlignmentsFolder_128x128);
						}
					case C3DObjectTypes.BelretecFolderAlignmentsRail:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_RAIL_ALIGNMENTS + WHITESPACE + Resource.ID_LOCKED, Resource.RailAlignmentsFolder_128x128_Locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_RAIL_ALIGNMENTS, Resource.RailAlignmentsFolder_128x128);
						}
					case C3DObjectTypes.BelretecFolderProfiles:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_PROFILES + WHITESPACE + Resource.ID_LOCKED, Resource.Profile_128x128_Locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_PROFILES, Resource.Profile_128x128);
						}
					case C3DObjectTypes.BelretecFolderPipeNetworks:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_PIPE_NETWORKS + WHITESPACE + Resource.ID_LOCKED, Resource.PipeNetworkFolder_128x128_Locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_PIPE_NETWORKS, Resource.PipeNetworkFolder_128x128);
						}
					case C3DObjectTypes.BelretecFolderViewFrameGroups:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_VIEW_FRAME_GROUPS + WHITESPACE + Resource.ID_LOCKED, Resource.VFGFolder_128x128_Locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_VIEW_FRAME_GROUPS, Resource.VFGFolder_128x128);
						}
					case C3DObjectTypes.BelretecFolderSurfaces:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_SURFACES + WHITESPACE + Resource.ID_LOCKED, Resource.SurfacesFolder_128x128_Locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_SURFACES, Resource.SurfacesFolder_128x128);
						}
					// Physical Files
					case C3DObjectTypes.BelretecDbAlignment:
						// Item tags ignore locked. For example, the input "
						// aeccdbalignment_deleted " becomes AECCDBALIGNMENT_DELETED and matches
						// the next case, which gives the centerline label, a space and ID_DELETED,
						// with the deleted alignment image.
						return new ImageInfo(Resource.AECCL_STR_ALIGN_TYPE_CENTERLINE, Resource.File_128_Alignment);
					case C3DObjectTypes.BelretecDbAlignment_Deleted:
						return new ImageInfo(Resource.AECCL_STR_ALIGN_TYPE_CENTERLINE + WHITESPACE + Resource.ID_DELETED, Resource.File_128_Alignment_Deleted);
					case C3DObjectTypes.BelretecDbAlignment_Not_Shared:
						return new ImageInfo(Resource.AECCL_STR_ALIGN_TYPE_CENTERLINE + WHITESPACE + Resource.ID_NOT_SHARED, Resource.File_128_Alignment_NotShared);
					case C3DObjectTypes.BelretecDbAlignmentMisc:
						return new ImageInfo(Resource.AECCL_STR_ALIGN_TYPE_UTILITY, Resource.File_128_Alignment_Utility);
					case C3DObjectTypes.BelretecDbAlignmentMisc_Deleted:
						return new ImageInfo(Resource.AECCL_STR_ALIGN_TYPE_UTILITY + WHITESPACE + Resource.ID_DELETED, Resource.File_128_Alignment_Utility_Deleted);
					case C3DObjectTypes.BelretecDbAlignmentMisc_Not_Shared:
						return new ImageInfo(Resource.AECCL_STR_ALIGN_TYPE_UTILITY + WHITESPACE + Resource.ID_NOT_SHARED, Resource.File_128_Alignment_Utility_NotShared);
					case C3DObjectTypes.BelretecDbAlignmentOffset:
						return new ImageInfo(Resource.AECCB_STR_ATOM_ALIGN_TYPE_OFFSET, Resource.File_128_Alignment_Offset);
					case C3DObjectTypes.BelretecDbAlignmentOffset_Deleted:
						return new ImageInfo(Resource.AECCB_STR_ATOM_ALIGN_TYPE_OFFSET + WHITESPACE + Resource.ID_DELETED, Resource.File_128_Alignment_Offset_Deleted);
					case C3DObjectTypes.BelretecDbAlignmentOffset_Not_Shared:
						return new ImageInfo(Resource.AECCB_STR_ATOM_ALIGN_TYPE_OFFSET + WHITESPACE + Resource.ID_NOT_SHARED, Resource.File_128_Alignment_Offset_NotShared);
					case C3DObjectTypes.BelretecDbAlignmentCurbReturn:
						return new ImageInfo(Resource.AECCB_STR_ATOM_ALIGN_TYPE_CURB_RETURN, Resource.File_128_Alignment_Curb);
					case C3DObjectTypes.BelretecDbAlignmentCurbReturn_Deleted:
						return new ImageInfo(Resource.AECCB_STR_ATOM_ALIGN_TYPE_CURB_RETURN + WHITESPACE + Resource.ID_DELETED, Resource.File_128_Alignment_Curb_Deleted);
					case C3DObjectTypes.BelretecDbAlignmentCurbReturn_Not_Shared:
						return new ImageInfo(Resource.AECCB_STR_ATOM_ALIGN_TYPE_CURB_RETURN + WHITESPACE + Resource.ID_NOT_SHARED, Resource.File_128_Alignment_Curb_NotShared);
					case C3DObjectTypes.BelretecDbAlignmentRail:
						return new ImageInfo(Resource.AECCL_STR_ALIGN_TYPE_RAIL, Resource.File_128_Alignment_Rail);
					case C3DObjectTypes.BelretecDbAlignmentRail_Deleted:
						return new ImageInfo(Resource.AECCL_STR_ALIGN_TYPE_RAIL + WHITESPACE + Resource.ID_DELETED, Resource.File_128_Alignment_Rail_Deleted);
					case C3DObjectTypes.BelretecDbAlignmentRail_Not_Shared:
						return new ImageInfo(Resource.AECCL_STR_ALIGN_TYPE_RAIL + WHITESPACE + Resource.ID_NOT_SHARED, Resource.File_128_Alignment_Rail_NotShared);
					case C3DObjectTypes.BelretecDbVAlignment:
						// This profile image resource name starts with a lowercase "file_", unlike
						// the File_128_ names around it. It must be written exactly this way to
						// match the generated Resource member.
						return new ImageInfo(Resource.AECCUIL_STR_PROFILE, Resource.file_128_Profile);
					case C3DObjectTypes.BelretecDbVAlignment_Deleted:
						return new ImageInfo(Resource.AECCUIL_STR_PROFILE + WHITESPACE + Resource.ID_DELETED, Resource.file_128_Profile_Deleted);
					case C3DObjectTypes.BelretecDbVAlignment_Not_Shared:
						return new ImageInfo(Resource.AECCUIL_STR_PROFILE + WHITESPACE + Resource.ID_NOT_SHARED, Resource.file_128_Profile_NotShared);
					case C3DObjectTypes.BelretecDbSurfaceTin:
						return new ImageInfo(Resource.AECCUIL_STR_TIN_SURFACE, Resource.File_128_Surface_Tin);
					case C3DObjectTypes.BelretecDbSurfaceTin_Deleted:
						return new ImageInfo(Resource.AECCUIL_STR_TIN_SURFACE + WHITESPACE + Resource.ID_DELETED, Resource.File_128_Surface_Tin_Deleted);
					case C3DObjectTypes.BelretecDbSurfaceTin_Not_Shared:
						return new ImageInfo(Resource.AECCUIL_STR_TIN_SURFACE + WHITESPACE + Resource.ID_NOT_SHARED, Resource.File_128_Surface_Tin_NotShared);
					case C3DObjectTypes.BelretecDbSurfaceGrid:
						return new ImageInfo(Resource.AECCUIL_STR_GRID_SURFACE, Resource.File_128_Surface_Grid);
					case C3DObjectTypes.BelretecDbSurfaceGrid_Deleted:
						return new ImageInfo(Resource.AECCUIL_STR_GRID_SURFACE + WHITESPACE + Resource.ID_DELETED, Resource.File_128_Surface_Grid_Deleted);
					case C3DObjectTypes.BelretecDbSurfaceGrid_Not_Shared:
						return new ImageInfo(Resource.AECCUIL_STR_GRID_SURFACE + WHITESPACE + Resource.ID_NOT_SHARED, Resource.File_128_Surface_Grid_NotShared);
					case C3DObjectTypes.BelretecDbNetwork:
						return new ImageInfo(Resource.AECCUIN_STR_PIPE_NETWORK, Resource.File_128_PipeNetwork);
					case C3DObjectTypes.BelretecDbNetwork_Deleted:
						return new ImageInfo(Resource.AECCUIN_STR_PIPE_NETWORK + WHITESPACE + Resource.ID_DELETED, Resource.File_128_PipeNetwork_Deleted);
					case C3DObjectTypes.BelretecDbNetwork_Not_Shared:
						return new ImageInfo(Resource.AECCUIN_STR_PIPE_NETWORK + WHITESPACE + Resource.ID_NOT_SHARED, Resource.File_128_PipeNetwork_NotShared);
					case C3DObjectTypes.BelretecDbViewFrameGroup:
						return new ImageInfo(Resource.AECCPP_STR_DISPLAYNAME_AECCDBVIEWFRAMEGROUP, Resource.File_128_VFG);
					case C3DObjectTypes.BelretecDbViewFrameGroup_Deleted:
						return new ImageInfo(Resource.AECCPP_STR_DISPLAYNAME_AECCDBVIEWFRAMEGROUP + WHITESPACE + Resource.ID_DELETED, Resource.File_128_VFG_Deleted);
					case C3DObjectTypes.BelretecDbViewFrameGroup_Not_Shared:
						return new ImageInfo(Resource.AECCPP_STR_DISPLAYNAME_AECCDBVIEWFRAMEGROUP + WHITESPACE + Resource.ID_NOT_SHARED, Resource.File_128_VFG_NotShared);
					// The pressure network and corridor folder cases appear after the item cases.
					// Order does not matter in a switch on constant strings, because each value
					// can match only one case.
					case C3DObjectTypes.BelretecFolderPressurePipeNetworks:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_PRESSURE_NETWORKS + WHITESPACE + Resource.ID_LOCKED, Resource.PressureNetworkFolder_128x128_Locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_PRESSURE_NETWORKS, Resource.PressureNetworkFolder_128x128);
						}
					case C3DObjectTypes.BelretecDbPressurePipeNetwork:
						return new ImageInfo(Resource.AECCDB_STR_VAULT_PRESSURE_NETWORK, Resource.File_128_PressureNetwork);
					case C3DObjectTypes.BelretecDbPressurePipeNetwork_Deleted:
						return new ImageInfo(Resource.AECCDB_STR_VAULT_PRESSURE_NETWORK + WHITESPACE + Resource.ID_DELETED, Resource.File_128_PressureNetwork_Deleted);
					case C3DObjectTypes.BelretecDbPressurePipeNetwork_Not_Shared:
						return new ImageInfo(Resource.AECCDB_STR_VAULT_PRESSURE_NETWORK + WHITESPACE + Resource.ID_NOT_SHARED, Resource.File_128_PressureNetwork_NotShared);
					case C3DObjectTypes.BelretecFolderCorridors:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_CORRIDORS + WHITESPACE + Resource.ID_LOCKED, Resource.CorridorFolder_128x128_Locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_CORRIDORS, Resource.CorridorFolder_128x128);
						}
					case C3DObjectTypes.BelretecDbCorridor:
						return new ImageInfo(Resource.AECCUIN_STR_CORRIDOR, Resource.File_128_Corridor);
					case C3DObjectTypes.BelretecDbCorridor_Deleted:
						return new ImageInfo(Resource.AECCUIN_STR_CORRIDOR + WHITESPACE + Resource.ID_DELETED, Resource.File_128_Corridor_Deleted);
					case C3DObjectTypes.BelretecDbCorridor_Not_Shared:
						return new ImageInfo(Resource.AECCUIN_STR_CORRIDOR + WHITESPACE + Resource.ID_NOT_SHARED, Resource.File_128_Corridor_NotShared);
					case C3DObjectTypes.BelretecFolderSampleLineGroups:
						if (locked)
						{
							// Sample line group labels are literal English text, not resource
							// strings. The locked label puts its space inside the literal instead
							// of using WHITESPACE, which gives the same text.
							return new ImageInfo("Simple Line Groups " + Resource.ID_LOCKED, Resource.SampleLineGroupFolder_128x128_Locked);
						}
						else
						{
							return new ImageInfo("Simple Line Groups", Resource.SampleLineGroupFolder_128x128);
						}
					case C3DObjectTypes.BelretecDbSampleLineGroup:
						// The item label has no trailing "s", which is how it differs from the
						// folder label above. The deleted and not-shared variants append their
						// suffix to it after WHITESPACE.
						return new ImageInfo("Simple Line Group", Resource.File_128_SampleLineGroup);
					case C3DObjectTypes.BelretecDbSampleLineGroup_Deleted:
						return new ImageInfo("Simple Line Group" + WHITESPACE + Resource.ID_DELETED, Resource.File_128_SampleLineGroup_Deleted);
					case C3DObjectTypes.BelretecDbSampleLineGroup_Not_Shared:
						return new ImageInfo("Simple Line Group" + WHITESPACE + Resource.ID_NOT_SHARED, Resource.File_128_SampleLineGroup_NotShared);
					// Any tag not listed, including one that is empty after trimming, gives null.
					// The caller then leaves the entity's value unchanged.
					default:
						return null;
				}
			}
			else
			{
				// In the small set, several types share one image. For example, the unlocked
				// alignments folder, the unlocked centerline alignments folder and a plain
				// centerline alignment item all use Resource.alignment.
				switch (typeTag)
				{
					// Folders
					case C3DObjectTypes.BelretecFolderProject:
						if (locked)
						{
							return new ImageInfo(Resource.AECCUIL_STR_PROJECT + WHITESPACE + Resource.ID_LOCKED, Resource.project_locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCUIL_STR_PROJECT, Resource.project);
						}
					case C3DObjectTypes.BelretecFolderCivil3DData:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_CIVIL_3D_DATA + WHITESPACE + Resource.ID_LOCKED, Resource.civil_3d_data_locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_CIVIL_3D_DATA, Resource.civil_3d_data);
						}
					case C3DObjectTypes.BelretecFolderPoints:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_POINTS + WHITESPACE + Resource.ID_LOCKED, Resource.point_locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_POINTS, Resource.point);
						}
					case C3DObjectTypes.BelretecFolderSurveyDatabase:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_SURVEY_DATABASE + WHITESPACE + Resource.ID_LOCKED, Resource.survey_database_locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_SURVEY_DATABASE, Resource.survey_database);
						}
					case C3DObjectTypes.BelretecFolderAlignments:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_ALIGNMENTS + WHITESPACE + Resource.ID_LOCKED, Resource.alignment_locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_ALIGNMENTS, Resource.alignment);
						}
					case C3DObjectTypes.BelretecFolderAlignmentsCenterLine:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_CENTERLINE_ALIGNMENTS + WHITESPACE + Resource.ID_LOCKED, Resource.alignment_locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_CENTERLINE_ALIGNMENTS, Resource.alignment);
						}
					case C3DObjectTypes.BelretecFolderAlignmentsMiscellaneous:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_MISCELLANEOUS_ALIGNMENTS + WHITESPACE + Resource.ID_LOCKED, Resource.alignment_utility_locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_MISCELLANEOUS_ALIGNMENTS, Resource.alignment_utility);
						}
					case C3DObjectTypes.BelretecFolderAlignmentsOffset:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_OFFSET_ALIGNMENTS + WHITESPACE + Resource.ID_LOCKED, Resource.alignment_offset_locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_OFFSET_ALIGNMENTS, Resource.alignment_offset);
						}
					case C3DObjectTypes.BelretecFolderAlignmentsCurbReturn:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_CURB_RETURN_ALIGNMENTS + WHITESPACE + Resource.ID_LOCKED, Resource.alignment_curb_return_locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_CURB_RETURN_ALIGNMENTS, Resource.alignment_curb_return);
						}
					case C3DObjectTypes.BelretecFolderAlignmentsRail:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_RAIL_ALIGNMENTS + WHITESPACE + Resource.ID_LOCKED, Resource.alignment_rail_locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_RAIL_ALIGNMENTS, Resource.alignment_rail);
						}
					case C3DObjectTypes.BelretecFolderProfiles:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_PROFILES + WHITESPACE + Resource.ID_LOCKED, Resource.profile_design_locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_PROFILES, Resource.profile_design);
						}
					case C3DObjectTypes.BelretecFolderPipeNetworks:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_PIPE_NETWORKS + WHITESPACE + Resource.ID_LOCKED, Resource.pipe_network_locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_PIPE_NETWORKS, Resource.pipe_network);
						}
					case C3DObjectTypes.BelretecFolderViewFrameGroups:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_VIEW_FRAME_GROUPS + WHITESPACE + Resource.ID_LOCKED, Resource.view_frame_group_locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_VIEW_FRAME_GROUPS, Resource.view_frame_group);
						}
					case C3DObjectTypes.BelretecFolderSurfaces:
						if (locked)
						{
							// In the small set, the surfaces folder uses the TIN surface images
							// instead of a folder-specific image, so it looks the same as a TIN
							// surface item.
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_SURFACES + WHITESPACE + Resource.ID_LOCKED, Resource.surface_tin_locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_SURFACES, Resource.surface_tin);
						}
					// Physical Files
					case C3DObjectTypes.BelretecDbAlignment:
						return new ImageInfo(Resource.AECCL_STR_ALIGN_TYPE_CENTERLINE, Resource.alignment);
					case C3DObjectTypes.BelretecDbAlignment_Deleted:
						return new ImageInfo(Resource.AECCL_STR_ALIGN_TYPE_CENTERLINE + WHITESPACE + Resource.ID_DELETED, Resource.alignment_deleted);
					case C3DObjectTypes.BelretecDbAlignment_Not_Shared:
						return new ImageInfo(Resource.AECCL_STR_ALIGN_TYPE_CENTERLINE + WHITESPACE + Resource.ID_NOT_SHARED, Resource.alignment_not_shared);
					case C3DObjectTypes.BelretecDbAlignmentMisc:
						return new ImageInfo(Resource.AECCL_STR_ALIGN_TYPE_UTILITY, Resource.alignment_utility);
					case C3DObjectTypes.BelretecDbAlignmentMisc_Deleted:
						return new ImageInfo(Resource.AECCL_STR_ALIGN_TYPE_UTILITY + WHITESPACE + Resource.ID_DELETED, Resource.alignment_utility_deleted);
					case C3DObjectTypes.BelretecDbAlignmentMisc_Not_Shared:
						return new ImageInfo(Resource.AECCL_STR_ALIGN_TYPE_UTILITY + WHITESPACE + Resource.ID_NOT_SHARED, Resource.alignment_utility_not_shared);
					case C3DObjectTypes.BelretecDbAlignmentOffset:
						return new ImageInfo(Resource.AECCB_STR_ATOM_ALIGN_TYPE_OFFSET, Resource.alignment_offset);
					case C3DObjectTypes.BelretecDbAlignmentOffset_Deleted:
						return new ImageInfo(Resource.AECCB_STR_ATOM_ALIGN_TYPE_OFFSET + WHITESPACE + Resource.ID_DELETED, Resource.alignment_offset_deleted);
					case C3DObjectTypes.BelretecDbAlignmentOffset_Not_Shared:
						return new ImageInfo(Resource.AECCB_STR_ATOM_ALIGN_TYPE_OFFSET + WHITESPACE + Resource.ID_NOT_SHARED, Resource.alignment_offset_not_shared);
					case C3DObjectTypes.BelretecDbAlignmentCurbReturn:
						return new ImageInfo(Resource.AECCB_STR_ATOM_ALIGN_TYPE_CURB_RETURN, Resource.alignment_curb_return);
					case C3DObjectTypes.BelretecDbAlignmentCurbReturn_Deleted:
						return new ImageInfo(Resource.AECCB_STR_ATOM_ALIGN_TYPE_CURB_RETURN + WHITESPACE + Resource.ID_DELETED, Resource.alignment_curb_return_deleted);
					case C3DObjectTypes.BelretecDbAlignmentCurbReturn_Not_Shared:
						return new ImageInfo(Resource.AECCB_STR_ATOM_ALIGN_TYPE_CURB_RETURN + WHITESPACE + Resource.ID_NOT_SHARED, Resource.alignment_curb_return_not_shared);
					case C3DObjectTypes.BelretecDbAlignmentRail:
						return new ImageInfo(Resource.AECCL_STR_ALIGN_TYPE_RAIL, Resource.alignment_rail);
					case C3DObjectTypes.BelretecDbAlignmentRail_Deleted:
						return new ImageInfo(Resource.AECCL_STR_ALIGN_TYPE_RAIL + WHITESPACE + Resource.ID_DELETED, Resource.alignment_rail_deleted);
					case C3DObjectTypes.BelretecDbAlignmentRail_Not_Shared:
						return new ImageInfo(Resource.AECCL_STR_ALIGN_TYPE_RAIL + WHITESPACE + Resource.ID_NOT_SHARED, Resource.alignment_rail_not_shared);
					case C3DObjectTypes.BelretecDbVAlignment:
						return new ImageInfo(Resource.AECCUIL_STR_PROFILE, Resource.profile_design);
					case C3DObjectTypes.BelretecDbVAlignment_Deleted:
						return new ImageInfo(Resource.AECCUIL_STR_PROFILE + WHITESPACE + Resource.ID_DELETED, Resource.profile_design_deleted);
					case C3DObjectTypes.BelretecDbVAlignment_Not_Shared:
						return new ImageInfo(Resource.AECCUIL_STR_PROFILE + WHITESPACE + Resource.ID_NOT_SHARED, Resource.profile_design_not_shared);
					case C3DObjectTypes.BelretecDbSurfaceTin:
						return new ImageInfo(Resource.AECCUIL_STR_TIN_SURFACE, Resource.surface_tin);
					case C3DObjectTypes.BelretecDbSurfaceTin_Deleted:
						return new ImageInfo(Resource.AECCUIL_STR_TIN_SURFACE + WHITESPACE + Resource.ID_DELETED, Resource.surface_tin_deleted);
					case C3DObjectTypes.BelretecDbSurfaceTin_Not_Shared:
						return new ImageInfo(Resource.AECCUIL_STR_TIN_SURFACE + WHITESPACE + Resource.ID_NOT_SHARED, Resource.surface_tin_not_shared);
					case C3DObjectTypes.BelretecDbSurfaceGrid:
						return new ImageInfo(Resource.AECCUIL_STR_GRID_SURFACE, Resource.surface_grid);
					case C3DObjectTypes.BelretecDbSurfaceGrid_Deleted:
						return new ImageInfo(Resource.AECCUIL_STR_GRID_SURFACE + WHITESPACE + Resource.ID_DELETED, Resource.surface_grid_deleted);
					case C3DObjectTypes.BelretecDbSurfaceGrid_Not_Shared:
						return new ImageInfo(Resource.AECCUIL_STR_GRID_SURFACE + WHITESPACE + Resource.ID_NOT_SHARED, Resource.surface_grid_not_shared);
					case C3DObjectTypes.BelretecDbNetwork:
						// A pipe network item shares the unlocked pipe network folder's small
						// image. Pressure networks and corridors follow the same pairing further
						// down.
						return new ImageInfo(Resource.AECCUIN_STR_PIPE_NETWORK, Resource.pipe_network);
					case C3DObjectTypes.BelretecDbNetwork_Deleted:
						return new ImageInfo(Resource.AECCUIN_STR_PIPE_NETWORK + WHITESPACE + Resource.ID_DELETED, Resource.pipe_network_deleted);
					case C3DObjectTypes.BelretecDbNetwork_Not_Shared:
						return new ImageInfo(Resource.AECCUIN_STR_PIPE_NETWORK + WHITESPACE + Resource.ID_NOT_SHARED, Resource.pipe_network_not_shared);
					case C3DObjectTypes.BelretecDbViewFrameGroup:
						return new ImageInfo(Resource.AECCPP_STR_DISPLAYNAME_AECCDBVIEWFRAMEGROUP, Resource.view_frame_group);
					case C3DObjectTypes.BelretecDbViewFrameGroup_Deleted:
						return new ImageInfo(Resource.AECCPP_STR_DISPLAYNAME_AECCDBVIEWFRAMEGROUP + WHITESPACE + Resource.ID_DELETED, Resource.view_frame_group_deleted);
					case C3DObjectTypes.BelretecDbViewFrameGroup_Not_Shared:
						return new ImageInfo(Resource.AECCPP_STR_DISPLAYNAME_AECCDBVIEWFRAMEGROUP + WHITESPACE + Resource.ID_NOT_SHARED, Resource.view_frame_group_not_shared);
					case C3DObjectTypes.BelretecFolderPressurePipeNetworks:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_PRESSURE_NETWORKS + WHITESPACE + Resource.ID_LOCKED, Resource.pressure_network_locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_PRESSURE_NETWORKS, Resource.pressure_network);
						}
					case C3DObjectTypes.BelretecDbPressurePipeNetwork:
						return new ImageInfo(Resource.AECCDB_STR_VAULT_PRESSURE_NETWORK, Resource.pressure_network);
					case C3DObjectTypes.BelretecDbPressurePipeNetwork_Deleted:
						return new ImageInfo(Resource.AECCDB_STR_VAULT_PRESSURE_NETWORK + WHITESPACE + Resource.ID_DELETED, Resource.pressure_network_deleted);
					case C3DObjectTypes.BelretecDbPressurePipeNetwork_Not_Shared:
						return new ImageInfo(Resource.AECCDB_STR_VAULT_PRESSURE_NETWORK + WHITESPACE + Resource.ID_NOT_SHARED, Resource.pressure_network_not_shared);
					case C3DObjectTypes.BelretecFolderCorridors:
						if (locked)
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_CORRIDORS + WHITESPACE + Resource.ID_LOCKED, Resource.corridor_locked);
						}
						else
						{
							return new ImageInfo(Resource.AECCB_STR_VAULT_FOLDER_CORRIDORS, Resource.corridor);
						}
					case C3DObjectTypes.BelretecDbCorridor:
						return new ImageInfo(Resource.AECCUIN_STR_CORRIDOR, Resource.corridor);
					case C3DObjectTypes.BelretecDbCorridor_Deleted:
						return new ImageInfo(Resource.AECCUIN_STR_CORRIDOR + WHITESPACE + Resource.ID_DELETED, Resource.corridor_deleted);
					case C3DObjectTypes.BelretecDbCorridor_Not_Shared:
						return new ImageInfo(Resource.AECCUIN_STR_CORRIDOR + WHITESPACE + Resource.ID_NOT_SHARED, Resource.corridor_not_shared);
					case C3DObjectTypes.BelretecFolderSampleLineGroups:
						if (locked)
						{
							return new ImageInfo("Simple Line Groups " + Resource.ID_LOCKED, Resource.SampleLineGroup_locked);
						}
						else
						{
							return new ImageInfo("Simple Line Groups", Resource.SampleLineGroup);
						}
					case C3DObjectTypes.BelretecDbSampleLineGroup:
						// The unlocked sample line groups folder and a plain sample line group
						// item use the same small image. Only their labels tell them apart.
						return new ImageInfo("Simple Line Group", Resource.SampleLineGroup);
					case C3DObjectTypes.BelretecDbSampleLineGroup_Deleted:
						return new ImageInfo("Simple Line Group" + WHITESPACE + Resource.ID_DELETED, Resource.SampleLineGroup_deleted);
					case C3DObjectTypes.BelretecDbSampleLineGroup_Not_Shared:
						return new ImageInfo("Simple Line Group" + WHITESPACE + Resource.ID_NOT_SHARED, Resource.SampleLineGroup_not_shared);
					default:
						return null;
				}
			}
		}

		/// <summary>
		/// Runs after the framework has fetched values and fills EntityIcon and Thumbnail from
		/// TypeTag values already in resultValues. Each block runs only when its definition is
		/// present in propDefs. Entities whose tag is missing, null or unknown keep the value that
		/// was already fetched.
		/// </summary>
		public void PostGetPropertyValues(RequestContext rContext, IEntity parentFolder, List<IEntity> entities, PropertyDefinitionDictionary propDefs, PropertyValues resultValues)
		{
			// Apply Icons
			if (propDefs.ContainsKey("EntityIcon"))
			{
				foreach (IEntity entity in entities)
				{
					// Passing false selects the small image set. The ImageInfo object itself, with
					// its label and image, becomes the EntityIcon value.
					ImageInfo imageInfo = GetImageInfoForEntity(entity, resultValues, false);
					if (imageInfo != null)
					{
						resultValues.SetValue(entity, propDefs["EntityIcon"], imageInfo);
					}
				}
			}

			// Apply Thumbnails
			if (propDefs.ContainsKey("Thumbnail"))
			{
				// This is a second pass over the same entities. Each entity is looked up again
				// because the large-image switch can return a different result, or null, for the
				// same tag.
				foreach (IEntity entity in entities)
				{
					// Passing true selects the 128x128 images.
					ImageInfo imageInfo = GetImageInfoForEntity(entity, resultValues, true);
					if (imageInfo != null)
					{
						// The definition used to set the thumbnail is fetched through
						// PropertyUtils for each matching entity, rather than taken from
						// propDefs["Thumbnail"].
						PropertyDefinition propDef = new PropertyUtils(rContext).GetPropertyDefinition("Thumbnail");
						// Thumbnails are stored as image bytes produced by
						// ImageUtils.ImageToBytes. Icons, by contrast, are stored as the ImageInfo
						// object.
						resultValues.SetValue(entity, propDef, ImageUtils.ImageToBytes(imageInfo.Image));
					}
				}
			}
		}

		#endregion Icons PropertyDef
	}
}
