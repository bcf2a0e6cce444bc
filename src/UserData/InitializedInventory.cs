/*
 * A serializable holder for one initialized inventory row. InventoryWriter copies every public
 * field whose name matches a tblSVLAttributes column into that table by reflection, so renaming a
 * field changes which column it fills or drops it silently. ClassifierValues and KyotoFlags are
 * written separately.
 */
using System;
using System.Collections.Generic;

namespace CBMSIT.UserData
{
    /// <summary>
    /// An initialized inventory row: classifier values keyed by column 1..N, six Kyoto flags, the
    /// stand's values, its dead organic matter pools and its biomass carbon.
    /// </summary>
    [Serializable]
    public class InitializedInventory
    {
        public Dictionary<int, string> ClassifierValues = new Dictionary<int, string>();
        /// <summary>
        /// Flag at index i is written to column KyotoFlag(i + 1), so the number of flags is limited
        /// by the columns that exist.
        /// </summary>
        public List<int> KyotoFlags = new List<int>();
        /// <summary>
        /// Stays -1 unless set, and is written to the SVOID column of tblInventory.
        /// </summary>
        public int SpatialReference = -1;
        public int Age;
        public float Area;
        public string CreationDisturbance;
        public int YearsSinceLUC;

        /// <summary>
        /// Each pool field reaches the database only if a tblSVLAttributes column has exactly this
        /// name.
        /// </summary>
        public float VFSoilPoolC_AG;
        public float VFSoilPoolC_BG;
        public float FSoilPoolC_AG;
        public float FSoilPoolC_BG;
        public float MSoilPoolC;
        public float SSoilPoolC_AG;
        public float SSoilPoolC_BG;
        public float StemSnagPoolC_SW;
        public float BranchSnagPoolC_SW;
        public float StemSnagPoolC_HW;
        public float BranchSnagPoolC_HW;
        public float BlackCPool;
        public float PSoilPoolC;

        /// <summary>
        /// These integer fields follow the same name-to-column rule as the pool and biomass fields.
        /// </summary>
        public int ManagementTypeID;
        public int MaturityTypeID;
        public int YearsInState;

        public float SWMerchantableBiomassCarbon;
        public float SWFoliageBiomassCarbon;
        public float SWSubMerchantableBiomassCarbon;
        public float SWOtherBiomassCarbon;
        public float SWCoarseRootBiomassCarbon;
        public float SWFineRootBiomassCarbon;
        public float HWMerchantableBiomassCarbon;
        public float HWFoliageBiomassCarbon;
        public float HWSubMerchantableBiomassCarbon;
        public float HWOtherBiomassCarbon;
        public float HWCoarseRootBiomassCarbon;
        public float HWFineRootBiomassCarbon;
    }
}
