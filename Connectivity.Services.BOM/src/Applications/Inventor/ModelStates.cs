/*
 * Turns an Inventor model-state collection into a list of numbered entries, each carrying its
 * internal name and whether it is the master state, and records which entry is active. The list is
 * built once, inside the constructor, so later changes to the Inventor collection are not
 * reflected. Lookups by name search this snapshot.
 */
using System.Collections.Generic;
using System.Linq;
using Connectivity.Services.BOM.Inventor;

namespace Connectivity.Services.BOM.Applications.Inventor
{
    public class BOMModelState
    {
        public uint No { get; set; }

        public string InternalName { get; set; }

        public global::Inventor.ModelState ModelState { get; set; }

        public bool IsMaster { get; set; }
    }

    public class BOMModelStates
    {
        public BOMModelStates(global::Inventor.ModelStates modelStates)
        {
            // count gives each entry its zero-based position in enumeration order; for example,
            // the third state gets No = 2.
            uint count = 0;

            this.ModelStates = modelStates.Cast<global::Inventor.ModelState>().Select(p =>
            {
                var res = new BOMModelState()
                {
                    No = count,
                    ModelState = p,
                    InternalName = GenericInventorBOMUtil.GetModelStateInternalName(p),
                    IsMaster = p.ModelStateType == global::Inventor.ModelStateTypeEnum.kMasterModelState

                };
                count++;
                // ActiveModelState is set as a side effect of the projection, which runs
                // immediately because of ToList; it stays null if no state equals the collection's
                // active one.
                if (p == modelStates.ActiveModelState)
                {
                    this.ActiveModelState = res;
                }



                return res;
            }).ToList();
        }

        public IEnumerable<BOMModelState> ModelStates
        {
            get;
        }

        /// <summary>
        /// Matches the Inventor display Name exactly and case-sensitively, not InternalName;
        /// returns null when there is no match.
        /// </summary>
        public BOMModelState Find(string modelStateName)
        {
            return this.ModelStates.FirstOrDefault(p => p.ModelState.Name == modelStateName);
        }

        public int Count => ModelStates.Count();

        public BOMModelState ActiveModelState
        {
            get;
            private set;
        }

        /// <summary>
        /// The constructor does not assign this; callers set it.
        /// </summary>
        public global::Inventor._Document FactoryDocument
        {
            get;
            set;
        }
    }
}
