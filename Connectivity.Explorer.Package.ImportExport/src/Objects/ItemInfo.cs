/*
 * Wraps one PkgItem server object for the package import and export steps. Scalar properties read
 * and write its fields in place, while the attachment, UDP and conflict wrappers are built from
 * the server arrays on first read and then cached. Resolution caches a ResolutionInfo and, when
 * the server says None, derives CanNotImport from the conflict flags. ToProxyClass copies the
 * current values into a new PkgItem and ToProxyArray does this for a whole list. ConflictString
 * and ServerRestrictionString turn conflict flags and restriction statuses into display text taken
 * from the Resource class.
 */
using System;
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Package.ImportExport.Forms;
using Connectivity.Explorer.Package.ImportExport.Util;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Package.ImportExport.Objects
{
    /// <summary>
    /// This class defines the $item$ information attributes. 
    /// </summary>
    public class ItemInfo
    {
        #region Member Variables
        /// <summary>
        /// Holds every scalar value; the three caches below wrap parts of it and can drift from it
        /// once a setter replaces a cached list or wrapper.
        /// </summary>
        private PkgItem m_itemServerState;
        /// <summary>
        /// Null until Conflict is first read while the server object carries a conflict.
        /// </summary>
        private ItemConflict m_itemConflict;
        /// <summary>
        /// May hold a method derived in the Resolution getter rather than the one the server sent.
        /// </summary>
        private ResolutionInfo m_itemResolution;

        /// <summary>
        /// Cache of attachment wrappers; ToProxyClass reads this list, not the server AttmtArray.
        /// </summary>
        private List<Attachment> m_itemAttachment;

        private List<UDP> m_itemUDP;

        #endregion Member Variables

        #region Constructor/Destructor method

        public ItemInfo()
        {
            m_itemServerState = new PkgItem();
        }
        /// <summary>
        /// The wrapper holds the server object by reference; property setters change it in place.
        /// </summary>
        public ItemInfo(PkgItem serverState)
        {
            m_itemServerState = serverState;
        }
        #endregion Constructor/Destructor method

        #region ProPerty Methods

        public List<Attachment> Attachments
        {
            get
            {
                // Built once from the server array and cached; stays null when the server has no
                // attachment array.
                if ( m_itemAttachment == null && m_itemServerState.AttmtArray != null)
                {
                    m_itemAttachment = new List<Attachment>();

                    for (int i = 0; i < m_itemServerState.AttmtArray.Length; i++)
                    {
                        m_itemAttachment.Add(new Attachment(m_itemServerState.AttmtArray[i]));
                    }
                }

                return m_itemAttachment;
            }
            // Replacing the list does not change AttmtArray on the server object; only
            // ToProxyClass, which reads this property, carries the new list out.
            set { m_itemAttachment = value; }
        }

          /// <summary>
          /// Same lazy pattern as Attachments: built once from UDPArray, and null when the server
          /// has no UDP array.
          /// </summary>
          public List<UDP> UDPs
        {
            get
            {
                if ( m_itemUDP == null && m_itemServerState.UDPArray != null)
                {
                    m_itemUDP = new List<UDP>();

                    for (int i = 0; i < m_itemServerState.UDPArray.Length; i++)
                    {
                        m_itemUDP.Add(new UDP(m_itemServerState.UDPArray[i]));
                    }
                }

                return m_itemUDP;
            }
            // As with Attachments, the assigned list is not written into UDPArray; it reaches the
            // server only through ToProxyClass.
            set { m_itemUDP = value; }
        }

        public ItemConflict Conflict
        {
            get
            {
                //Important Note: Return NULL if the server state holds no conflict
                if (m_itemConflict == null && m_itemServerState.ItemConflict != null)
                {
                    // Once built, this wrapper is kept even if the server's ItemConflict is later
                    // replaced; while the server conflict is null, each read checks again.
                    m_itemConflict = new ItemConflict(m_itemServerState.ItemConflict);
                }
                return m_itemConflict;
            }
        }
        
        public ResolutionInfo Resolution 
        {
            //Important Note: When no resolution method is set, the conflict
            //decides whether the item can be imported
            get
            {
                // The derived method is cached, so later conflict changes do not recompute it.
                if (m_itemResolution == null && m_itemServerState.Resolution != null )
                {
                    m_itemResolution = new ResolutionInfo(m_itemServerState.Resolution);

                    // Only a None method is overridden; an explicit method from the server is
                    // kept. Invalid number, state, title, description or revision, or an existing
                    // item whose revision is not greater or equal, all block the import. No
                    // conflict object at all also blocks it.
                    if (m_itemResolution.ResolutionMethod == ResolutionMethod.None)
                    {
                        // Reads Conflict, so this step may also build and cache the conflict
                        // wrapper.
                        if (Conflict == null)
                        {
                            m_itemResolution.ResolutionMethod = ResolutionMethod.CanNotImport;
                        }
                        else if (!Conflict.IsItemNumberValid || !Conflict.IsStateValid || !Conflict.IsTitleValid || !Conflict.IsDescriptionValid)
                        {
                            // UoM and item type mismatches are not tested here, so an item whose
                            // only conflicts are those keeps the None method.
                            m_itemResolution.ResolutionMethod = ResolutionMethod.CanNotImport;
                        }
                        else if (!Conflict.IsRevisionValid || (Conflict.ItemExists && !Conflict.IsRevisionGE))
                        {
                            // For example, an item with ItemExists true and IsRevGE false lands
                            // here even when no conflict bit is set.
                            m_itemResolution.ResolutionMethod = ResolutionMethod.CanNotImport;
                        }
                    }
                }
                return m_itemResolution;
            }
            // The assigned wrapper is cached as is, so the getter's None-to-CanNotImport step
            // never runs for it. A null value throws on GetServerState before anything is stored.
            set 
            {
                // The setter writes the server object and replaces the cached wrapper, so a
                // later get returns the new value.
                m_itemServerState.Resolution = value.GetServerState();
                m_itemResolution = value;
            }
        }

        /// <summary>
        /// Each scalar property from here down to Consumable has a matching assignment in
        /// ToProxyClass that copies it back to the same server field.
        /// </summary>
        public long MasterID
        {
            get { return m_itemServerState.MasterID; }
            set { m_itemServerState.MasterID = value; }
        }
        public long RevisionID
        {
            get { return m_itemServerState.RevId; }
            set { m_itemServerState.RevId = value; }
        }
        public string RevisionNumber
        {
            get { return m_itemServerState.RevNum; }
            set { m_itemServerState.RevNum = value; }
        }
        /// <summary>
        /// Maps to the server's ID field, while IterationNumber below maps to VerNum.
        /// </summary>
        public long IterationID
        {
            get { return m_itemServerState.ID; }
            set { m_itemServerState.ID = value; }
        }

        public string Number
        {
            get { return m_itemServerState.ItemNum; }
            set { m_itemServerState.ItemNum = value; }
        }

        public long NumberSchemeID 
        {
            get { return m_itemServerState.NumSchmId; }
            set { m_itemServerState.NumSchmId = value; }
        }

        /// <summary>
        /// UoMID and UoM are separate server fields; setting one does not update the other.
        /// </summary>
        public long UoMID      
        {
            get { return m_itemServerState.UoMID; }
            set { m_itemServerState.UoMID = value; }
        }

        public string UoM       
        {
            get { return m_itemServerState.UoM; }
            set { m_itemServerState.UoM = value; }
        }

        public string Title     
        {
            get { return m_itemServerState.ItemTitle; }
            set { m_itemServerState.ItemTitle = value; }
        }

        /// <summary>
        /// TypeID, Type and DisplayType are three independent server fields, and none is derived
        /// from another.
        /// </summary>
        public long TypeID    
        {
            get { return m_itemServerState.ItemTypId; }
            set { m_itemServerState.ItemTypId = value; }
        }

        public string Type    
        {
            get { return m_itemServerState.ItemTyp; }
            set { m_itemServerState.ItemTyp = value; }
        }

        public string DisplayType
        {
            get { return m_itemServerState.ItemDispTyp; }
            set { m_itemServerState.ItemDispTyp = value; }
        }

        /// <summary>
        /// StateID and State are stored separately, like the lifecycle definition id and name
        /// below, so a caller changing one must keep the other consistent.
        /// </summary>
        public long StateID       
        {
            get { return m_itemServerState.LfCycStateId; }
            set { m_itemServerState.LfCycStateId = value; }
        }

        public string State       
        {
            get { return m_itemServerState.LfCycStateName; }
            set { m_itemServerState.LfCycStateName = value; }
        }

        


        public long LifecycleDefinitionId
        {
            get { return m_itemServerState.LfCycDefId; }
            set { m_itemServerState.LfCycDefId = value; }
        }

        public string LifecycleDefinition
        {
            get { return m_itemServerState.LfCycDefName; }
            set { m_itemServerState.LfCycDefName = value; }
        }

        public string Description
        {
            get { return m_itemServerState.Descr; }
            set { m_itemServerState.Descr = value; }
        }

        /// <summary>
        /// A non-nullable DateTime, so it always carries some value; ToProxyClass copies it
        /// unchanged.
        /// </summary>
        public DateTime LastModDate     
        {
            get { return m_itemServerState.LastModDate; }
            set { m_itemServerState.LastModDate = value; }
        }

        public long LastModUserID       
        {
            get { return m_itemServerState.LastModUserId; }
            set { m_itemServerState.LastModUserId = value; }
        }

        public string LastModUserName   
        {
            get { return m_itemServerState.LastModUserName; }
            set { m_itemServerState.LastModUserName = value; }
        }

        public string Comment   
        {
            get { return m_itemServerState.Comm; }
            set { m_itemServerState.Comm = value; }
        }

        public int IterationNumber 
        {
            get { return m_itemServerState.VerNum; }
            set { m_itemServerState.VerNum = value; }
        }

        public BOMStructureEnum CadBOMStruct
        {
            get { return m_itemServerState.CadBOMStruct; }
            set { m_itemServerState.CadBOMStruct = value; }
        }

        public bool ControlledByChangeOrder
        {
            get { return m_itemServerState.ControlledByChangeOrder; }
            set { m_itemServerState.ControlledByChangeOrder = value; }
        }

        /// <summary>
        /// TipObsolete and Obsolete are separate flags, and neither setter changes the other.
        /// </summary>
        public bool TipObsolete
        {
            get { return m_itemServerState.TipObsolete; }
            set { m_itemServerState.TipObsolete = value; }
        }

        public bool Obsolete
        {
            get { return m_itemServerState.Obsolete; }
            set { m_itemServerState.Obsolete = value; }
        }

        /// <summary>
        /// Maps to the server field Consume.
        /// </summary>
        public bool Consumable
        {
            get { return m_itemServerState.Consume; }
            set { m_itemServerState.Consume = value; }
        }

        #endregion ProPerty Methods

        #region  Server Method

        /// <summary>
        /// Returns null, not an empty array, for a null or empty list.
        /// </summary>
        public static PkgItem[] ToProxyArray(List<Objects.ItemInfo> itemsArray)
        {
            PkgItem[] serverarray = null;
            if (itemsArray != null && itemsArray.Count > 0 )
            {
                serverarray = new PkgItem[itemsArray.Count];
                for (int i = 0; i < itemsArray.Count; i++)
                {
                    // Each element is a new PkgItem, so its scalars are copies; attachments,
                    // conflict and UDPs inside it still share the wrappers' server objects.
                    serverarray[i] = itemsArray[i].ToProxyClass();
                }
            }
            return serverarray;
        }

        /// <summary>
        /// Builds a new server object; attachments and UDPs reuse their existing server objects.
        /// </summary>
        public PkgItem ToProxyClass()
        {
            // Scalars are copied from the properties, so later edits to this wrapper do not change
            // this object's scalar fields.
            PkgItem proxyArray = new PkgItem();

            proxyArray.CadBOMStruct = this.CadBOMStruct;
            proxyArray.Comm = this.Comment;
            proxyArray.ControlledByChangeOrder = this.ControlledByChangeOrder;
            proxyArray.Descr = this.Description;
            proxyArray.TipObsolete = this.TipObsolete;
            proxyArray.Obsolete = this.Obsolete;
            proxyArray.Consume = this.Consumable;
            proxyArray.ID = this.IterationID;
            proxyArray.ItemNum = this.Number;
            proxyArray.ItemTitle = this.Title;
            proxyArray.ItemTyp = this.Type;
            proxyArray.ItemDispTyp = this.DisplayType; 
            proxyArray.ItemTypId = this.TypeID;
            proxyArray.LastModDate = this.LastModDate;
            proxyArray.LastModUserId = this.LastModUserID;
            proxyArray.LastModUserName = this.LastModUserName;
            proxyArray.LfCycStateId = this.StateID;
            proxyArray.LfCycStateName = this.State;
            proxyArray.MasterID = this.MasterID;
            proxyArray.NumSchmId = this.NumberSchemeID;
            proxyArray.RevId = this.RevisionID;
            proxyArray.RevNum = this.RevisionNumber;                   

            proxyArray.LfCycDefId = this.LifecycleDefinitionId;
            proxyArray.LfCycDefName = this.LifecycleDefinition;
                
            // Reading Attachments may build the cache here. A null list leaves AttmtArray
            // unassigned, while an empty list gives a zero-length array.
            if (this.Attachments != null)
            {
                proxyArray.AttmtArray = new PkgAttmt[this.Attachments.Count];
                int count = 0;
                foreach (Attachment attmtChild in this.Attachments)
                {
                    // The Attachment's own server object is stored, so later edits through that
                    // Attachment also show in the returned item.
                    proxyArray.AttmtArray[count] = attmtChild.GetServerState();
                    count++;
                }
            }

            if (this.Conflict != null)
            {
                // The conflict object is shared by reference with this wrapper's server state, not
                // copied.
                proxyArray.ItemConflict = this.Conflict.GetServerState();
            }

            // Reading Resolution here may run the None-to-CanNotImport derivation, so the exported
            // method can differ from the stored one.
            if (this.Resolution != null && this.Resolution != null)
            {
                proxyArray.Resolution = this.Resolution.ToProxy(this.Resolution);
            }

            if ( this.UDPs != null)
            {
                // Same rule as attachments: a null UDP list leaves UDPArray unassigned, and an
                // empty one gives a zero-length array.
                proxyArray.UDPArray = new PkgProp[this.UDPs.Count];
                int count = 0;
                foreach (UDP udp in this.UDPs)
                {
                    // Stores each UDP's existing server object, so it is shared rather than
                    // copied.
                    proxyArray.UDPArray[count] = udp.GetServerState();
                    count++;
                }
            }

            proxyArray.UoM = this.UoM;
            proxyArray.UoMID = this.UoMID; 
            proxyArray.VerNum = this.IterationNumber;

            return proxyArray;
		}

		#endregion  Server Method

		#region Other method

		/// <summary>
		/// ReadOnly and Inaccessible share the permissions message; any other status returns null.
		/// </summary>
		public static string ServerRestrictionString(RestrictionStatus serverRestriction)
        {
            string serverRestrictionString = null;

            // Every text comes from the Resource class; the server only supplies the status value.
            switch (serverRestriction)
            {
                case RestrictionStatus.Failure:
                    serverRestrictionString = Resource.Restriction_failure;
                    break;
                case RestrictionStatus.CloakedChildren:
                    serverRestrictionString = Resource.Restriction_cloakedChildren;
                    break;
                case RestrictionStatus.Ignore:
                    serverRestrictionString = Resource.Restriction_ignore;
                    break;
                case RestrictionStatus.ReadOnly:
                case RestrictionStatus.Inaccessible:
                    serverRestrictionString = Resource.Restriction_Permissions;
                    break;
                case RestrictionStatus.NotOwned:
                    serverRestrictionString = Resource.Restriction_NotOwned;
                    break;
                case RestrictionStatus.Locked:
                    serverRestrictionString = Resource.Restriction_locked;
                    break;
                case RestrictionStatus.ChangeOrderControl:
                    serverRestrictionString = Resource.Restriction_ChangeOrderControl;
                    break;
                case RestrictionStatus.ParentPrevent:
                    serverRestrictionString = Resource.Restriction_parentPrevent;
                    break;
                case RestrictionStatus.AttachmentFailure:
                    serverRestrictionString = Resource.Restriction_attachmentImportFailed;
                    break;
                case RestrictionStatus.CircularReference:
                    serverRestrictionString = Resource.Restriction_CircularReference;
                    break;
                default:
                    break;
            }
            return serverRestrictionString;
        }

        /// <summary>
        /// Return to all the conflict name string.
        /// </summary>
        /// <param name="sep"> the separator among the conflict name.</param>
        /// <returns>the string </returns>
        public string ConflictString(string sep)
        {
            // Requires a non-null Conflict; calling this on an item without a conflict throws.
            // Null plus a string concatenates as an empty string, so only failing checks add text.
            string conflictText = null;
            // The order of these checks sets the order of the messages; for example, a bad number
            // comes before a bad title.
            conflictText += Conflict.IsItemNumberValid ? null : Resource.ToolTip_Invalid_ITEMNUMBER + sep;
            conflictText += Conflict.IsTitleValid ? null : Resource.ToolTip_Invalid_TITLE + sep; 
            conflictText += Conflict.IsDescriptionValid ? null : Resource.ToolTip_Invalid_DESCRIPTION + sep;
            conflictText += Conflict.IsRevisionValid ? null : Resource.ToolTip_Invalid_REVISION + sep;
            // IsRevisionGE is reported whether or not ItemExists, while the Resolution getter
            // counts it only for an existing item.
            conflictText += Conflict.IsRevisionGE ? null : Resource.ToolTip_RevisonNotGE + sep;
            // Item type and UoM mismatches appear in the text even though they do not force
            // CanNotImport in Resolution.
            conflictText += Conflict.IsItemTypeValid ? null : Resource.ToolTip_Mismatch_TYPE + sep;
            conflictText += Conflict.IsStateValid ? null : Resource.ToolTip_Mismatch_STATE + sep;
            conflictText += Conflict.IsUoMValid ? null : Resource.ToolTip_Mismatch_UOM + sep;

            // Remove the last separator
            if (!String.IsNullOrEmpty(conflictText))
            {
                // With sep ", " and only the title and UoM checks failing, the text is "T, U, ";
                // LastIndexOf finds the final ", " and the result is "T, U".
                conflictText = conflictText.Substring(0, conflictText.LastIndexOf(sep));
            }
            // Returns null, not an empty string, when every check passes, because nothing was ever
            // appended.
            return conflictText;
        }
        #endregion
    }
}
