using System.Collections.Generic;
using System.Data;
using CBMSIT.Controllers;
using CBMSIT.UserData;

namespace CBMSIT.ProjectCreation
{
    /// <summary>
    /// The ids and rows that the writers hand on to each other while a project is written. Each
    /// lookup is filled by one writer and read by those that run after it.
    /// </summary>
    public class ProjectCreationLookups
    {
        private CBMProjectDataSet ProjectDataset;

        // classifiers, filled by the classifier writer
        /// <summary>
        /// The project ClassifierID of each user classifier, by its position.
        /// </summary>
        public List<int> ClassifierIDs = new List<int>();
        /// <summary>
        /// For each user classifier, by its position: value or aggregate name to its project id.
        /// </summary>
        public List<LookupTable<string, int>> ClassifierValueIDsByName = new List<LookupTable<string, int>>();
        public LookupTable<string, int> ClassifierSetIDsByName;
        public LookupTable<string, int> AgeClassIDByName;

        // spatial units, filled by the spatial unit writer
        public Dictionary<string, int> SpuGroupIDByAdminEco = new Dictionary<string, int>();
        public LookupTable<int, List<int>> SPUGroupToSPUIDLookup;
        public LookupTable<int, HashSet<int>> DefaultSPUIDsBySPUGroupID;
        /// <summary>
        /// A project spatial unit's default spatial unit id ([0]), admin boundary id ([1]) and eco
        /// boundary id ([2]).
        /// </summary>
        public LookupTable<int, int[]> UserSPUIDToDefaultSPUDataLookup;

        // disturbance types, filled by the disturbance type writer
        /// <summary>
        /// User disturbance type ID to project DistTypeID.
        /// </summary>
        public LookupTable<string, int> UserDistTypeIDToDistTypeIDLookup;
        /// <summary>
        /// Project DistTypeID to default DistTypeID.
        /// </summary>
        public LookupTable<int, int> UserDistTypeIDtoDefaultDistTypeIDLookup;
        /// <summary>
        /// User disturbance type ID to default disturbance type name.
        /// </summary>
        public LookupTable<string, string> UserDistTypeIDToDefaultDistTypeNameLookup;

        public LookupTable<string, int> SpeciesTypeIDByClassifierName;
        public LookupTable<string, int> GCIDByClassifier;
        public Dictionary<string, List<int>> InventoryIDsByClassifier = new Dictionary<string, List<int>>();

        // transition rules
        public Dictionary<TransitionRule, List<TransitionRule>> TransitionSourceDestinationsCollection =
            new Dictionary<TransitionRule, List<TransitionRule>>();
        public LookupTable<TransitionRule, int> OptionIDsByTransitionRule;
        public LookupTable<string, List<TransitionRule>> TransitionRulesByClassifierKeyAndDistType;
        public ClassifierTree TransitionRuleLookupTree = new ClassifierTree();

        // scenarios
        public LookupTable<string, int> DisturbanceGroupScenarioBySPUGroupAndDistTypeID;
        public LookupTable<string, int> SPUGroupTRScenarioIDbySPUGroupAndDistTypeID;
        public List<DataRow> AddedSPUGroupDMScenarioRows = new List<DataRow>();
        public List<DataRow> AddedSPUGroupClimateScenarioRows = new List<DataRow>();

        public int RunDOMTurnoverScenarioID;
        public int RunID;
        public int StandInitID;

        public ProjectCreationLookups(CBMProjectDataSet ProjectDataset, Log Log)
        {
            this.ProjectDataset = ProjectDataset;
            ClassifierSetIDsByName = new LookupTable<string, int>("classifier set ids by name", Log);
            AgeClassIDByName = new LookupTable<string, int>("age class ids by name", Log);
            SPUGroupToSPUIDLookup = new LookupTable<int, List<int>>("spatial unit ids by spatial unit group", Log);
            DefaultSPUIDsBySPUGroupID = new LookupTable<int, HashSet<int>>("default spatial unit ids by spatial unit group", Log);
            UserSPUIDToDefaultSPUDataLookup = new LookupTable<int, int[]>("default spatial unit data by spatial unit", Log);
            UserDistTypeIDToDistTypeIDLookup = new LookupTable<string, int>("disturbance type ids by user disturbance type", Log);
            UserDistTypeIDtoDefaultDistTypeIDLookup = new LookupTable<int, int>("default disturbance type ids by disturbance type id", Log);
            UserDistTypeIDToDefaultDistTypeNameLookup = new LookupTable<string, string>("default disturbance type names by user disturbance type", Log);
            SpeciesTypeIDByClassifierName = new LookupTable<string, int>("species type ids by classifier value", Log);
            GCIDByClassifier = new LookupTable<string, int>("growth curve ids by classifier set", Log);
            OptionIDsByTransitionRule = new LookupTable<TransitionRule, int>("transition option ids by transition rule", Log);
            TransitionRulesByClassifierKeyAndDistType = new LookupTable<string, List<TransitionRule>>("transition rules by classifier set and disturbance type", Log);
            DisturbanceGroupScenarioBySPUGroupAndDistTypeID = new LookupTable<string, int>("disturbance group scenarios by spatial unit group and disturbance type", Log);
            SPUGroupTRScenarioIDbySPUGroupAndDistTypeID = new LookupTable<string, int>("transition rule scenarios by spatial unit group and disturbance type", Log);
        }

        /// <summary>
        /// The id of the classifier set with this comma-joined name. The first time, it adds the
        /// set and one row per classifier value that isn't "?".
        /// </summary>
        public int GetClassifierSetID(string Name)
        {
            int id;
            if (ClassifierSetIDsByName.TryGetValue(Name, out id))
            {
                return id;
            }
            id = ProjectDataset.AddRowWithNextID(CBMProjectTables.tblClassifierSets, "ClassifierSetID", "Name", Name);

            string[] values = Name.Split(',');
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] != "?")
                {
                    ProjectDataset.AddRow(CBMProjectTables.tblClassifierSetValues, "ClassifierSetID", id,
                        "ClassifierID", ClassifierIDs[i], "ClassifierValueID", ClassifierValueIDsByName[i][values[i]]);
                }
            }
            ClassifierSetIDsByName.Add(Name, id);
            return id;
        }

        public string GetSPUGroupDistTypeKey(int SPUGroupID, int DistTypeID)
        {
            return SPUGroupID + "," + DistTypeID;
        }
    }
}
