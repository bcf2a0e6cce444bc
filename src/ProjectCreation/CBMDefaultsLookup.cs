/*
 * Loads twelve default tables whole from the defaults database at the given path, then joins each
 * spatial unit row to its admin and eco boundary rows to build a name-to-SPUID dictionary. The
 * criteria type map is fixed at construction and is not read from the database. Every table is
 * loaded before the name loop runs, so everything a caller can reach is filled once the
 * constructor returns. Callers that look up a spatial unit by name must build the key with
 * GetDefaultSPUName, because that method builds the dictionary's keys.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CBMSIT.Controllers;

namespace CBMSIT.ProjectCreation
{
    /// <summary>
    /// The default tables of the defaults database at AIDBPath that the mappings and the writers
    /// read, each loaded whole when the lookup is made.
    /// </summary>
    public class CBMDefaultsLookup
    {
        /// <summary>
        /// Public fields, each filled once by its own query in the constructor and never reloaded,
        /// so a caller sees the table as it stood when this lookup was made.
        /// </summary>
        public DataTable tblAdminBoundaryDefault;
        public DataTable tblEcoBoundaryDefault;
        public DataTable tblSPUDefault;
        public DataTable tblSpeciesTypeDefault;
        public DataTable tblNonForestTypeDefault;
        public DataTable tblDisturbanceTypeDefault;
        public DataTable tblClimateDefault;
        public DataTable tblClimateEffectsDefault;
        public DataTable tblDMAssociationDefault;
        public DataTable tblDMAssociationSPUDefault;
        public DataTable tblDOMParametersDefault;
        public DataTable tblPeatDefault;

        /// <summary>
        /// Default spatial unit name, "AdminBoundaryName - EcoBoundaryName", to its SPUID.
        /// </summary>
        public Dictionary<string, int> DefaultSPUIDsByName = new Dictionary<string, int>();

        /// <summary>
        /// Pairs each disturbance criterion of the imported events with the criteria type of the
        /// project database that means the same.
        /// </summary>
        public Dictionary<SITDisturbanceCriteriaTypes, ProjectDisturbanceCriteriaTypes> SITtoProjectDBCriteriaTypeIDLookup =
            new Dictionary<SITDisturbanceCriteriaTypes, ProjectDisturbanceCriteriaTypes>
        {
            { SITDisturbanceCriteriaTypes.SWMinAge, ProjectDisturbanceCriteriaTypes.SWMinAge },
            { SITDisturbanceCriteriaTypes.SWMaxAge, ProjectDisturbanceCriteriaTypes.SWMaxAge },
            { SITDisturbanceCriteriaTypes.HWMinAge, ProjectDisturbanceCriteriaTypes.HWMinAge },
            { SITDisturbanceCriteriaTypes.HWMaxAge, ProjectDisturbanceCriteriaTypes.HWMaxAge },
            { SITDisturbanceCriteriaTypes.MinYearsSinceDist, ProjectDisturbanceCriteriaTypes.MinTimeSinceLastDisturbance },
            { SITDisturbanceCriteriaTypes.MaxYearsSinceDist, ProjectDisturbanceCriteriaTypes.MaxTimeSinceLastDisturbance },
            { SITDisturbanceCriteriaTypes.LastDistTypeID, ProjectDisturbanceCriteriaTypes.MinLastDisturbanceType },
            { SITDisturbanceCriteriaTypes.MinTotBiomassC, ProjectDisturbanceCriteriaTypes.MinTotalBiomassC },
            { SITDisturbanceCriteriaTypes.MaxTotBiomassC, ProjectDisturbanceCriteriaTypes.MaxTotalBiomassC },
            { SITDisturbanceCriteriaTypes.MinSWMerchBiomassC, ProjectDisturbanceCriteriaTypes.MinSoftwoodMerch },
            { SITDisturbanceCriteriaTypes.MaxSWMerchBiomassC, ProjectDisturbanceCriteriaTypes.MaxSoftwoodMerch },
            { SITDisturbanceCriteriaTypes.MinHWMerchBiomassC, ProjectDisturbanceCriteriaTypes.MinHardwoodMerch },
            { SITDisturbanceCriteriaTypes.MaxHWMerchBiomassC, ProjectDisturbanceCriteriaTypes.MaxHardwoodMerch },
            { SITDisturbanceCriteriaTypes.MinTotalStemSnagC, ProjectDisturbanceCriteriaTypes.MinTotalStemSnag },
            { SITDisturbanceCriteriaTypes.MaxTotalStemSnagC, ProjectDisturbanceCriteriaTypes.MaxTotalStemSnag },
            { SITDisturbanceCriteriaTypes.MinSWStemSnagC, ProjectDisturbanceCriteriaTypes.MinSWStemSnag },
            { SITDisturbanceCriteriaTypes.MaxSWStemSnagC, ProjectDisturbanceCriteriaTypes.MaxSWStemSnag },
            { SITDisturbanceCriteriaTypes.MinHWStemSnagC, ProjectDisturbanceCriteriaTypes.MinHWStemSnag },
            { SITDisturbanceCriteriaTypes.MaxHWStemSnagC, ProjectDisturbanceCriteriaTypes.MaxHWStemSnag },
            { SITDisturbanceCriteriaTypes.MinTotalStemSnagMerchC, ProjectDisturbanceCriteriaTypes.MinTotalStemSnagPlusMerch },
            { SITDisturbanceCriteriaTypes.MaxTotalStemSnagMerchC, ProjectDisturbanceCriteriaTypes.MaxTotalStemSnagPlusMerch },
            { SITDisturbanceCriteriaTypes.MinSWMerchStemSnagC, ProjectDisturbanceCriteriaTypes.MinSWStemSnagPlusMerch },
            { SITDisturbanceCriteriaTypes.MaxSWMerchStemSnagC, ProjectDisturbanceCriteriaTypes.MaxSWStemSnagPlusMerch },
            { SITDisturbanceCriteriaTypes.MinHWMerchStemSnagC, ProjectDisturbanceCriteriaTypes.MinHWStemSnagPlusMerch },
            { SITDisturbanceCriteriaTypes.MaxHWMerchStemSnagC, ProjectDisturbanceCriteriaTypes.MaxHWStemSnagPlusMerch }
        };

        /// <summary>
        /// All twelve queries run before the name loop, because the loop reads tblSPUDefault,
        /// tblAdminBoundaryDefault and tblEcoBoundaryDefault.
        /// </summary>
        public CBMDefaultsLookup(string AIDBPath)
        {
            // Every table comes from this single db object opened on AIDBPath.
            CBMDBObject db = new CBMDBObject(AIDBPath);
            tblAdminBoundaryDefault = db.GetDataTable("SELECT * FROM tblAdminBoundaryDefault");
            tblEcoBoundaryDefault = db.GetDataTable("SELECT * FROM tblEcoBoundaryDefault");
            tblSPUDefault = db.GetDataTable("SELECT * FROM tblSPUDefault");
            tblSpeciesTypeDefault = db.GetDataTable("SELECT * FROM tblSpeciesTypeDefault");
            tblNonForestTypeDefault = db.GetDataTable("SELECT * FROM tblNonForestTypeDefault");
            tblDisturbanceTypeDefault = db.GetDataTable("SELECT * FROM tblDisturbanceTypeDefault");
            tblClimateDefault = db.GetDataTable("SELECT * FROM tblClimateDefault");
            tblClimateEffectsDefault = db.GetDataTable("SELECT * FROM tblClimateEffectsDefault");
            tblDMAssociationDefault = db.GetDataTable("SELECT * FROM tblDMAssociationDefault");
            tblDMAssociationSPUDefault = db.GetDataTable("SELECT * FROM tblDMAssociationSPUDefault");
            tblDOMParametersDefault = db.GetDataTable("SELECT * FROM tblDOMParametersDefault");
            tblPeatDefault = db.GetDataTable("SELECT * FROM tblPeatDefault");

            // Builds one dictionary entry per spatial unit row. If two rows have the same admin
            // and eco boundary names, Add throws ArgumentException and the constructor fails.
            foreach (DataRow spu in tblSPUDefault.Rows)
            {
                // The filter is built by concatenating the ID, for example "AdminBoundaryID = 3".
                // [0] takes the first match and throws IndexOutOfRangeException when no boundary
                // row has that ID.
                DataRow admin = tblAdminBoundaryDefault.Select("AdminBoundaryID = " + spu["AdminBoundaryID"])[0];
                DataRow eco = tblEcoBoundaryDefault.Select("EcoBoundaryID = " + spu["EcoBoundaryID"])[0];
                // With admin name "North" and eco name "Plains", the key is "North - Plains" and
                // its value is that row's SPUID converted to int.
                DefaultSPUIDsByName.Add(GetDefaultSPUName(admin["AdminBoundaryName"].ToString(),
                    eco["EcoBoundaryName"].ToString()), Convert.ToInt32(spu["SPUID"]));
            }
        }

        /// <summary>
        /// The name of the default spatial unit of an admin and an eco boundary.
        /// </summary>
        public static string GetDefaultSPUName(string AdminBoundaryName, string EcoBoundaryName)
        {
            // The separator is a space, a hyphen and a space, so ("North", "Plains") gives "North
            // - Plains". A name that itself contains " - " can make two different pairs produce
            // the same key.
            return AdminBoundaryName + " - " + EcoBoundaryName;
        }

        /// <summary>
        /// The eco boundary of a default spatial unit.
        /// </summary>
        public int GetDefaultEcoBoundary(int DefaultSPUID)
        {
            // Filters tblSPUDefault on the given SPUID and converts the first match's
            // EcoBoundaryID to int. An SPUID that is not in the table makes [0] throw
            // IndexOutOfRangeException.
            return Convert.ToInt32(tblSPUDefault.Select("SPUID = " + DefaultSPUID)[0]["EcoBoundaryID"]);
        }
    }
}
