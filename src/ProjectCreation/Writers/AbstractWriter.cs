/*
 * Holds the state that every project writer subclass shares (mapping options, the project dataset,
 * default row mapping, user data, classifier indexing, default lookups, project creation lookups,
 * log and status) together with localized status and label strings. A writer is built either from
 * these objects directly or from a parent writer whose field values it copies, so a chain of
 * writers created from one root reads and fills the same dataset and lookups. GetGCIDByInventoryID
 * combines the growth curve IDs keyed by classifier string with the inventory IDs keyed by
 * classifier string to give each inventory ID one growth curve ID, reporting progress as it goes.
 */
using System;
using System.Collections.Generic;
using CBMSIT.Controllers;
using CBMSIT.Mapping;

using CBMSIT.UserData;
using Global;

namespace CBMSIT.ProjectCreation.Writers
{
    /// <summary>
    /// Abstract class wrapper for all the dataset writers
    /// this allows implementing classes to easily be passed between the methods
    /// in ProjectCreator
    /// </summary>
    public abstract class AbstractWriter
    {
        /// <summary>
        /// Constant available to every writer subclass.
        /// </summary>
        public const string NonForestSpeciesType = "Not Stocked";

        /// <summary>
        /// Log and Status are supplied by whichever constructor is used; Status receives progress
        /// and sub-task updates, such as the one in GetGCIDByInventoryID.
        /// </summary>
        public Log Log;
        public ProjectCreationStatus Status;

        public MappingOptions mapping;
        public CBMProjectDataSet ProjectDataset;
        public DefaultRows defaultRowMapping;
        public UserDataSet userdata;
        public ClassifierIndexing classifierIndexing;
        public CBMDefaultsLookup lookup;
        public ProjectCreationLookups projectCreationLookups;
        /// <summary>
        /// Neither constructor sets archiveIndex, so it stays null until a caller assigns it on
        /// each writer that needs it.
        /// </summary>
        public CBMDBObject archiveIndex;
        /// <summary>
        /// Set by both constructors from the caller or parent; false unless passed otherwise.
        /// </summary>
        public bool AddDataMode = false;
        /// <summary>
        /// projectpath and ProjectName are not set by the full constructor, only copied from a
        /// parent, so a root writer must have them assigned before child writers are created from
        /// it.
        /// </summary>
        public string projectpath;
        public string ProjectName;

        /// <summary>
        /// Leaves every shared field at its default (null, or false for AddDataMode); the caller
        /// must assign them before any method that reads them runs.
        /// </summary>
        public AbstractWriter() { }

        // localization string resources        
        protected string WritingChangesToDatabaseStatusString = StringUtilities.GetStringResource("WritingChangesToDatabaseStatusString");
        /// <summary>
        /// Like every string field here, this initializer runs each time a writer is constructed,
        /// before any constructor body, so each writer instance loads its own copies of the
        /// resources whichever constructor is used.
        /// </summary>
        protected string DoneStatusString = StringUtilities.GetStringResource("DoneStatusString");

        protected string GeneratingAgeClassesStatusString = StringUtilities.GetStringResource("GeneratingAgeClassesStatusString");
        protected string GeneratingClassifiersStatusString = StringUtilities.GetStringResource("GeneratingClassifiersStatusString");

        protected string GeneratingSpatialUnitsStatusString = StringUtilities.GetStringResource("GeneratingSpatialUnitsStatusString");
        protected string GeneratingDisturbanceTypesStatusString = StringUtilities.GetStringResource("GeneratingDisturbanceTypesStatusString");
        protected string GeneratingSpeciesTypesStatusString = StringUtilities.GetStringResource("GeneratingSpeciesTypesStatusString");
        protected string GeneratingSlowAGToBGStatusString = StringUtilities.GetStringResource("GeneratingSlowAGToBGStatusString");
        protected string GeneratingDisturbanceMatricesStatusString = StringUtilities.GetStringResource("GeneratingDisturbanceMatricesStatusString");
        protected string GeneratingYieldStatusString = StringUtilities.GetStringResource("GeneratingYieldStatusString");

        protected string GeneratingInventoryStatusString = StringUtilities.GetStringResource("GeneratingInventoryStatusString");

        protected string GeneratingTransitionRulesStatusString = StringUtilities.GetStringResource("GeneratingTransitionRulesStatusString");

        protected string GeneratingScenariosStatusString = StringUtilities.GetStringResource("GeneratingScenariosStatusString");
        protected string GeneratingRunTablesStatusString = StringUtilities.GetStringResource("GeneratingRunTablesStatusString");
        protected string GeneratingStandInitializationStatusString = StringUtilities.GetStringResource("GeneratingStandInitializationStatusString");
        protected string GeneratingSimulationStatusString = StringUtilities.GetStringResource("GeneratingSimulationStatusString");
        protected string GeneratingClimateScenarioStatusString = StringUtilities.GetStringResource("GeneratingClimateScenarioStatusString");
        protected string GeneratingDisturbanceMatrixScenarioStatusString = StringUtilities.GetStringResource("GeneratingDisturbanceMatrixScenarioStatusString");
        protected string GeneratingEligibilityStatusString = StringUtilities.GetStringResource("GeneratingEligibilityStatusString");
        protected string GeneratingSPUGroupGrowthStatusString = StringUtilities.GetStringResource("GeneratingSPUGroupGrowthStatusString");
        protected string GenerationgSPUGroupTransitionRulesStatusString = StringUtilities.GetStringResource("GenerationgSPUGroupTransitionRulesStatusString");
        protected string GeneratingDisturbanceGroupScenarioStatusString = StringUtilities.GetStringResource("GeneratingDisturbanceGroupScenarioStatusString");
        protected string GeneratingDisturbanceEventsStatusString = StringUtilities.GetStringResource("GeneratingDisturbanceEventsStatusString");
        protected string GeneratingScenarioLookupsStatusString = StringUtilities.GetStringResource("GeneratingScenarioLookupsStatusString");

        //biomass targets
        protected string GeneratingBiomassParametersStatusString = StringUtilities.GetStringResource("GeneratingBiomassParametersStatusString");

        protected string GeneratingDomAndPeatParametersStatusString = StringUtilities.GetStringResource("GeneratingDomAndPeatParametersStatusString");
        protected string GeneratingGrowthMultipliersStatusString = StringUtilities.GetStringResource("GeneratingGrowthMultipliersStatusString");

        /// <summary>
        /// Message text available to subclasses for reporting missing biomass conversion
        /// parameters.
        /// </summary>
        protected string MissingBiomassConversionParameters = StringUtilities.GetStringResource("MissingBiomassConversionParameters");
        
        protected string NonUsedSPUClassifiers = StringUtilities.GetStringResource("NonUsedSPUClassifiers");
        /// <summary>
        /// The resource key is spelled as the resource file is expected to spell it; renaming it
        /// here changes which resource is looked up.
        /// </summary>
        protected string InconsitistentClassifiers = StringUtilities.GetStringResource("InconsitistentClassifiers");

        //warnings as in allowed to run but need to be logged
        protected string tblDisturbanceGroupScenarioRowName = StringUtilities.GetStringResource("tblDisturbanceGroupScenarioRowName");
        protected string tblDisturbanceGroupScenarioRowDescription = StringUtilities.GetStringResource("tblDisturbanceGroupScenarioRowDescription");

        protected string WildFireDistTypeName = StringUtilities.GetStringResource("WildFireDistTypeName");
        protected string WildFireDistTypeDescription = StringUtilities.GetStringResource("WildFireDistTypeDescription");

        /// <summary>
        /// DMScenarioWriter fills this with string.Format using the user disturbance type key as
        /// {0} and the SPU group ID as {1}.
        /// </summary>
        protected string tblSPUGroupDMScenarioName = StringUtilities.GetStringResource("tblSPUGroupDMScenarioName");
        /// <summary>
        /// Formatted with the same two arguments as the name string above.
        /// </summary>
        protected string tblSPUGroupDMScenarioDescription = StringUtilities.GetStringResource("tblSPUGroupDMScenarioDescription");

        protected string MissingYieldCurveClassifierValue = StringUtilities.GetStringResource("MissingYieldCurveClassifierValue");

        protected string GCGroupNameAllGrowthCurves = StringUtilities.GetStringResource("GCGroupNameAllGrowthCurves");

        protected string DuplicatePKTblGrowthMultiplier = StringUtilities.GetStringResource("DuplicatePKTblGrowthMultiplier");

        //run tables
        protected string tblRunTableName = StringUtilities.GetStringResource("tblRunTableName");
        //simulation
        protected string tblSimulationName = StringUtilities.GetStringResource("tblSimulationName");


        /////////
        protected string nonExistantDefaultSPU = StringUtilities.GetStringResource("nonExistantDefaultSPU");
        protected string missingAdminEcoCombination = StringUtilities.GetStringResource("missingAdminEcoCombination");

        protected string tblSPUGroupTRScenarioName = StringUtilities.GetStringResource("tblSPUGroupTRScenarioName");
        protected string tblSPUGroupTRScenarioDescription = StringUtilities.GetStringResource("tblSPUGroupTRScenarioDescription");

        protected string GCAssociationTaskLabel = StringUtilities.GetStringResource("GCAssociationTaskLabel");

        protected string MissingGCAssociationFound = StringUtilities.GetStringResource("MissingGCAssociationFound");


        /// <summary>
        /// The count message and the single-association message above are separate resources.
        /// </summary>
        protected string MissingGCAssociationsCount = StringUtilities.GetStringResource("MissingGCAssociationsCount");
        /// <summary>
        /// Message text for transition rule proportions whose sum is not accepted.
        /// </summary>
        protected string TransitionRuleProportionSumError = StringUtilities.GetStringResource("TransitionRuleProportionSumError");

        protected string StartingProjectAppend = StringUtilities.GetStringResource("StartingProjectAppend");
        /// <summary>
        /// Status text for a new project; StartingProjectAppend above covers the adding-data case.
        /// </summary>
        protected string StartingProjectCreation = StringUtilities.GetStringResource("StartingProjectCreation");

        protected string SPUGroupClimateScenarioName = StringUtilities.GetStringResource("SPUGroupClimateScenarioName");

        protected string AllGrowthCurvesGroupName = StringUtilities.GetStringResource("AllGrowthCurvesGroupName");

        protected string RunBiomassConversionScenario = StringUtilities.GetStringResource("RunBiomassConversionScenario");

        protected string RunBiomassTurnoverAssumption = StringUtilities.GetStringResource("RunBiomassTurnoverAssumption");

        protected string RunClimateScenario = StringUtilities.GetStringResource("RunClimateScenario");

        protected string RunDisturbanceScenario = StringUtilities.GetStringResource("RunDisturbanceScenario");

        protected string RunDMScenario = StringUtilities.GetStringResource("RunDMScenario");

        protected string RunDOMTurnoverAssumption = StringUtilities.GetStringResource("RunDOMTurnoverAssumption");

        protected string RunEligibilityRuleScenario = StringUtilities.GetStringResource("RunEligibilityRuleScenario");

        protected string RunGrowthScenario = StringUtilities.GetStringResource("RunGrowthScenario");

        protected string RunGrowthMultiplierScenario = StringUtilities.GetStringResource("RunGrowthMultiplierScenario");
        protected string RunDisturbanceMultiplierScenario = StringUtilities.GetStringResource("RunDisturbanceMultiplierScenario");

        protected string NonForestDomScenario = StringUtilities.GetStringResource("NonForestDomScenario");

        protected string HistoricGrowthCurvesScenario = StringUtilities.GetStringResource("HistoricGrowthCurvesScenario");
        protected string HistoricDistTypeScenario = StringUtilities.GetStringResource("HistoricDistTypeScenario");

        protected string SPUGroupGrowthScenarioName = StringUtilities.GetStringResource("SPUGroupGrowthScenarioName");
        protected string StandInitScenario = StringUtilities.GetStringResource("StandInitScenario");

        /// <summary>
        /// Takes each shared object from the caller; projectpath, ProjectName and archiveIndex are
        /// left unset.
        /// </summary>
        public AbstractWriter(MappingOptions mapping, CBMProjectDataSet ProjectDataset,
            DefaultRows defaultRowMapping, UserDataSet userdata,
            ClassifierIndexing classifierIndexing, CBMDefaultsLookup lookup,
            ProjectCreationLookups projectCreationLookups, bool AddDataMode, 
            Log Log, ProjectCreationStatus Status)
        {
            this.mapping = mapping;
            this.ProjectDataset = ProjectDataset;
            this.defaultRowMapping = defaultRowMapping;
            this.userdata = userdata;
            this.classifierIndexing = classifierIndexing;
            this.lookup = lookup;
            this.projectCreationLookups = projectCreationLookups;
            this.AddDataMode = AddDataMode;
            this.Log = Log;
            this.Status = Status;
        }
        /// <summary>
        /// Copies every shared field value from the parent, including projectpath and ProjectName,
        /// but not archiveIndex.
        /// </summary>
        public AbstractWriter(AbstractWriter parent)
        {
            this.mapping = parent.mapping;
            this.ProjectDataset = parent.ProjectDataset;
            this.defaultRowMapping = parent.defaultRowMapping;
            this.userdata = parent.userdata;
            this.classifierIndexing = parent.classifierIndexing;
            this.lookup = parent.lookup;
            this.projectCreationLookups = parent.projectCreationLookups;
            this.AddDataMode = parent.AddDataMode;
            this.projectpath = parent.projectpath;
            this.ProjectName = parent.ProjectName;
            this.Status = parent.Status;
            this.Log = parent.Log;

        }

        /// <summary>
        /// shared helper method to index the growth curve id to inventory id relationships
        /// used in the DisturbanceMatrix building methods and the Inventory building methods
        /// note that users have the ability to not map all growth curve IDs
        /// </summary>
        /// <returns></returns>
        protected Dictionary<int, int> GetGCIDByInventoryID()
        {
            // Keyed by inventory ID with the growth curve ID as value; filled in first-match order
            // below.
            Dictionary<int, int> gcidByInventoryID = new Dictionary<int, int>();
            // The loop only runs when there is at least one entry, so a total of zero never
            // reaches the division below.
            int total = projectCreationLookups.GCIDByClassifier.Count;
            int count = 0; 
            foreach (KeyValuePair<string, int> pair in projectCreationLookups.GCIDByClassifier)
            {
                // Progress is taken before count is incremented, so with 4 entries the sub-task
                // reports 0, 25, 50 and 75 percent and never 100 inside the loop.
                this.Status.SetSubTask(this.GCAssociationTaskLabel, Convert.ToInt32(((double)count / total) * 100));
                count++;
                //see if this has an unmatched classifier
                List<string> matchingClassifierSets = classifierIndexing.GetMatchingClassifierValues(pair.Key);
                // Each classifier string returned for this growth curve's key is tried against the
                // inventory index; strings with no inventory are skipped.
                foreach (string matchingClassifierString in matchingClassifierSets)
                {
                    if (projectCreationLookups.InventoryIDsByClassifier.ContainsKey(matchingClassifierString))
                    {
                        List<int> inventoryIDs = projectCreationLookups.InventoryIDsByClassifier[matchingClassifierString];
                        foreach (int inventoryID in inventoryIDs)
                        {
                            // An inventory ID keeps the first growth curve ID that reaches it, and
                            // later matches are ignored, so the result depends on the iteration
                            // order of GCIDByClassifier.
                            if (!gcidByInventoryID.ContainsKey(inventoryID))
                            {
                                gcidByInventoryID.Add(inventoryID, pair.Value);
                            }
                        }
                    }
                }
            }
            // Inventory IDs that no growth curve matched are absent from the result, so callers
            // must check with ContainsKey before indexing.
            return gcidByInventoryID;
        }
    }
}
