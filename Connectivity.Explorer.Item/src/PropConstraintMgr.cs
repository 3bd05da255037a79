/*
 * Caches the item property constraints fetched from the Vault server and serves them by property
 * definition or by constraint id. Loading requests all ITEM property definitions, keeps
 * constraints whose category is empty or belongs to the ITEM entity class, and files each into a
 * three-level table keyed by property definition id, constraint type and entity category id, plus
 * a flat map keyed by constraint id. Signing in again empties the outer table, so the next
 * Instance access builds a fresh instance; Refresh and id misses reload everything.
 */
using System;
using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Common;
using Connectivity.Application.VaultBase;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Connectivity.Explorer.Item
{
    ///<summary>
    /// Class to hold the PropertyConstraint
    ///</summary>
    public class PropConstraintMgr : Dictionary<
        long, Dictionary<
        PropertyConstraintType,
        Dictionary<long,
        PropertyConstraint>>>
    {
        enum Operation { Add, Remove, Update };

        private static PropConstraintMgr m_instance;

        /// <summary>
        /// Scratch references reused by UpdateCache to point at the inner tables of the entry being
        /// changed; they carry no meaning between calls.
        /// </summary>
        private Dictionary<PropertyConstraintType,
            Dictionary<long, PropertyConstraint>> m_secondLevelTable;

        private Dictionary<long, PropertyConstraint> m_thirdLevelTable;

        /// <summary>
        /// Flat index by constraint id, so it can hold more than the nested table: two constraints
        /// sharing property, type and category with ids 7 and 9 leave only 9 nested, but both stay
        /// here.
        /// </summary>
        private Dictionary<long, PropertyConstraint> m_hashIdToConstraint = new Dictionary<long, PropertyConstraint>();

        private PropConstraintMgr()
        {
            //Populate the data
            LoadAllConstraints();
            VaultExplorerAppBase.Instance.AppSignin += new EventHandler(OnVaultSignIn);
        }

        /// <summary>
        /// Singleton : Call your instance
        /// </summary>
        public static PropConstraintMgr Instance
        {
            get
            {
                // An instance that loaded zero constraints is rebuilt on every access, and each
                // rebuild sends a new request and moves the sign-in handler to the new instance.
                if ((m_instance == null) || (m_instance.Count == 0))
                {
                    // A new delegate on the same target and method compares equal, so this removes
                    // the old instance's handler.
                    if (m_instance != null)
                        VaultExplorerAppBase.Instance.AppSignin -= new EventHandler(m_instance.OnVaultSignIn);
                    m_instance = new PropConstraintMgr();
                }

                return m_instance;
            }
        }

        public PropertyConstraint GetConstraintById(long id)
        {
            // Any unknown id triggers a full reload from the server before the second lookup; an
            // id that is still absent returns null, and each later miss for it reloads again.
            if (!m_hashIdToConstraint.ContainsKey(id))
                Refresh();
            if (m_hashIdToConstraint.ContainsKey(id))
            {
                return m_hashIdToConstraint[id];
            }
            return null;
        }

        public void Refresh()
        {
            this.Clear();
            m_hashIdToConstraint.Clear();
            this.LoadAllConstraints();
        }


        ///<summary>
        ///Populates the HASH with all the rules constraints
        ///</summary>
        private void LoadAllConstraints()
        {
            //Get the PropertyDefinitions
            GetPropertyDefinitions propDefReq = new GetPropertyDefinitions(
                ConnectionManager.Instance.Connection, "ITEM");
            // Runs the request through the shared executor and reads Result afterwards, so loading
            // happens inside the constructor or Refresh call.
            RequestRuntimeManager.Instance.RequestExecutor.Execute(propDefReq);
            PropertyDefinitionDictionary PropDefsDict = propDefReq.Result;
         
            foreach (PropertyDefinition prop in PropDefsDict.Values)
            {
                foreach (PropertyConstraint constraint in prop.Constraints.GetAllConstraints())
                {
                    // A constraint with the empty category is kept; one whose category is tied to
                    // another entity class is skipped.
                    if ((constraint.EntityCategory.ID ==
                           EntityCategory.EmptyCategory.ID) ||
                           (constraint.EntityCategory.AssociatedEntityClass.Id == "ITEM"))
                        UpdateCache(constraint, Operation.Add);//Add
                }
            }
        }
        ///<summary>
        /// Modify the data in the HASH
        ///</summary>
        ///<param name="constraint"> constraint object to be added or removed to the HASH </param>
        ///<param name="operation">Flag to tell us Add, Remove or Update</param>
        ///
        private void UpdateCache(PropertyConstraint constraint, Operation operation)
        {

            if (operation == Operation.Remove)
            {
                if (!this.ContainsKey(constraint.PropDefID))
                    return;

                m_secondLevelTable = this[constraint.PropDefID];

                if (!m_secondLevelTable.ContainsKey(constraint.ConstraintType))
                    return;

                m_thirdLevelTable = m_secondLevelTable[constraint.ConstraintType];

                if (!m_thirdLevelTable.ContainsKey(constraint.EntityCategory.ID))
                    return;

                m_thirdLevelTable.Remove(constraint.EntityCategory.ID);

                if (m_hashIdToConstraint.ContainsKey(constraint.ID))
                    m_hashIdToConstraint.Remove(constraint.ID);

                // Empty inner tables are pruned bottom-up, so a property id stays in the outer
                // table only while at least one constraint remains under it.
                if (m_thirdLevelTable.Count == 0)
                    m_secondLevelTable.Remove(constraint.ConstraintType);

                if (m_secondLevelTable.Count == 0)
                    this.Remove(constraint.PropDefID);
            }
            else
            {

                if (!this.ContainsKey(constraint.PropDefID))
                    this.Add(constraint.PropDefID,
                             new Dictionary<PropertyConstraintType,
                                 Dictionary<long, PropertyConstraint>>());

                m_secondLevelTable = this[constraint.PropDefID];

                if (!m_secondLevelTable.ContainsKey(constraint.ConstraintType))
                    m_secondLevelTable.Add(constraint.ConstraintType,
                                         new Dictionary<long,
                                             PropertyConstraint>());

                m_thirdLevelTable = m_secondLevelTable[constraint.ConstraintType];

                // A later constraint for the same category replaces the earlier one rather than
                // adding a second entry.
                if (!m_thirdLevelTable.ContainsKey(constraint.EntityCategory.ID))
                    m_thirdLevelTable.Add(constraint.EntityCategory.ID,
                                                constraint);
                else
                    m_thirdLevelTable[constraint.EntityCategory.ID] = constraint;

                if (m_hashIdToConstraint.ContainsKey(constraint.ID))
                    m_hashIdToConstraint[constraint.ID] = constraint;
                else
                    m_hashIdToConstraint.Add(constraint.ID, constraint);
            }
        }

        void OnVaultSignIn(object sender, EventArgs e)
        {
            // Clears only the nested table; the id map keeps its entries, but Count drops to zero
            // so the Instance getter rebuilds on next access.
            this.Clear();
        }
    }
}
