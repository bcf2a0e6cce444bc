using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CBMSIT.Controllers;
using CBMSIT.Mapping;
using CBMSIT.UserData;

namespace CBMSIT.ProjectCreation.Writers
{
    /// <summary>
    /// Makes the project's spatial units from the user's, as the spatial unit mode says: each
    /// value of the spatial unit classifier, each admin and eco value pair that the inventory
    /// holds, or the one default spatial unit. Each default spatial unit in use, that is each
    /// admin-eco combination, gets one project spatial unit and one spatial unit group.
    /// </summary>
    public class SpatialUnitWriter : AbstractWriter
    {
        /// <summary>
        /// The ids of the classifiers whose values name a user spatial unit: the spatial unit
        /// classifier, the admin and eco classifiers, or none in single default spatial unit mode.
        /// </summary>
        private List<int> ClassifierIDs = new List<int>();
        /// <summary>
        /// A user spatial unit, named by its values of those classifiers joined with ",", to the
        /// name of its default spatial unit.
        /// </summary>
        private LookupTable<string, string> DefaultSPUNameByUserSPU;
        private Dictionary<string, int> SPUIDByDefaultSPUName = new Dictionary<string, int>();
        /// <summary>
        /// Groups made for values that cover several spatial units, by the names of those units.
        /// </summary>
        private Dictionary<string, int> CoveringSPUGroupIDs = new Dictionary<string, int>();

        public SpatialUnitWriter(AbstractWriter parent)
            : base(parent)
        {
            DefaultSPUNameByUserSPU = new LookupTable<string, string>("spatial units by classifier values", Log);
        }

        public void WriteSpatialUnits()
        {
            Status.AppendStatus(GeneratingSpatialUnitsStatusString);
            SpatialUnitOptions options = mapping.SpatialUnitOptions;
            switch (options.ClassifierMode)
            {
                case SpatialUnitClassifierMode.JoinedAdminEcoClassifier:
                    ClassifierIDs.Add(options.SPUClassifier.ID);
                    foreach (ClassifierValue cv in options.SPUClassifier.ClassifierValues)
                    {
                        AddSpatialUnit(cv.Name, options.SPUClassifierMapping[cv.Description]);
                    }
                    break;
                case SpatialUnitClassifierMode.SeperateAdminEcoClassifiers:
                    ClassifierIDs.Add(options.AdminClassifier.ID);
                    ClassifierIDs.Add(options.EcoClassifier.ID);
                    foreach (Dictionary<int, string> values in userdata.GetInventoryClassifierSets())
                    {
                        string admin = options.AdminClassifierMapping[GetDescription(options.AdminClassifier, values[options.AdminClassifier.ID])];
                        string eco = options.EcoClassifierMapping[GetDescription(options.EcoClassifier, values[options.EcoClassifier.ID])];
                        string defaultSPUName = CBMDefaultsLookup.GetDefaultSPUName(admin, eco);
                        if (!lookup.DefaultSPUIDsByName.ContainsKey(defaultSPUName))
                        {
                            throw new ProjectCreationException(string.Format(missingAdminEcoCombination, admin, eco));
                        }
                        AddSpatialUnit(GetUserSPUName(values), defaultSPUName);
                    }
                    break;
                case SpatialUnitClassifierMode.SingleDefaultSpatialUnit:
                    AddSpatialUnit("", options.SingleDefaultSpatialUnit);
                    break;
            }
        }

        /// <summary>
        /// The spatial unit group of the spatial units that the classifier values name. A "?" or
        /// an aggregate that covers several units gets a group of all of them, made on first use.
        /// </summary>
        public int GetSPUGroupID(Dictionary<int, string> classifierValues)
        {
            List<string> covered = GetCoveredSpatialUnits(classifierValues);
            if (covered.Count == 1)
            {
                return projectCreationLookups.SpuGroupIDByAdminEco[covered[0]];
            }
            string name = string.Join(", ", covered.ToArray());
            int id;
            if (!CoveringSPUGroupIDs.TryGetValue(name, out id))
            {
                HashSet<int> defaultSPUIDs = new HashSet<int>();
                foreach (string defaultSPUName in covered)
                {
                    defaultSPUIDs.Add(lookup.DefaultSPUIDsByName[defaultSPUName]);
                }
                id = GetSPUGroup(name, covered.Select(unit => SPUIDByDefaultSPUName[unit]).ToList(), defaultSPUIDs);
                CoveringSPUGroupIDs.Add(name, id);
            }
            return id;
        }

        /// <summary>
        /// The project spatial unit of fully specified classifier values, such as an inventory
        /// row's.
        /// </summary>
        public int GetSPUID(Dictionary<int, string> classifierValues)
        {
            return SPUIDByDefaultSPUName[GetCoveredSpatialUnits(classifierValues)[0]];
        }

        /// <summary>
        /// Adds the user spatial unit, and the project spatial unit and group of its default
        /// spatial unit unless an earlier user spatial unit made them. A project row of the same
        /// default spatial unit, or a group of the same name, is reused.
        /// </summary>
        private void AddSpatialUnit(string userSPUName, string defaultSPUName)
        {
            int defaultSPUID;
            if (!lookup.DefaultSPUIDsByName.TryGetValue(defaultSPUName, out defaultSPUID))
            {
                throw new ProjectCreationException(string.Format(nonExistantDefaultSPU, defaultSPUName));
            }
            if (DefaultSPUNameByUserSPU.ContainsKey(userSPUName))
            {
                return;
            }
            DefaultSPUNameByUserSPU.Add(userSPUName, defaultSPUName);
            if (SPUIDByDefaultSPUName.ContainsKey(defaultSPUName))
            {
                return;
            }
            DataRow defaultRow = lookup.tblSPUDefault.Select("SPUID = " + defaultSPUID)[0];
            int adminBoundaryID = Convert.ToInt32(defaultRow["AdminBoundaryID"]);
            int ecoBoundaryID = Convert.ToInt32(defaultRow["EcoBoundaryID"]);
            DataRow row = ProjectDataset.FindRow(CBMProjectTables.tblSPU, "DefaultSPUID", defaultSPUID);
            int spuID = row != null ? Convert.ToInt32(row["SPUID"]) :
                ProjectDataset.AddRowWithNextID(CBMProjectTables.tblSPU, "SPUID", "DefaultSPUID", defaultSPUID,
                    "AdminBoundaryID", adminBoundaryID, "EcoBoundaryID", ecoBoundaryID);
            SPUIDByDefaultSPUName.Add(defaultSPUName, spuID);
            projectCreationLookups.UserSPUIDToDefaultSPUDataLookup.Add(spuID,
                new int[] { defaultSPUID, adminBoundaryID, ecoBoundaryID });
            HashSet<int> defaultSPUIDs = new HashSet<int>();
            defaultSPUIDs.Add(defaultSPUID);
            projectCreationLookups.SpuGroupIDByAdminEco.Add(defaultSPUName,
                GetSPUGroup(defaultSPUName, new List<int> { spuID }, defaultSPUIDs));
        }

        /// <summary>
        /// The id of the spatial unit group of this name, added with its spatial units unless the
        /// project holds it.
        /// </summary>
        private int GetSPUGroup(string name, List<int> spuIDs, HashSet<int> defaultSPUIDs)
        {
            DataRow row = ProjectDataset.FindRow(CBMProjectTables.tblSPUGroup, "Name", name);
            int id;
            if (row != null)
            {
                id = Convert.ToInt32(row["SPUGroupID"]);
            }
            else
            {
                id = ProjectDataset.AddRowWithNextID(CBMProjectTables.tblSPUGroup, "SPUGroupID", "Name", name);
                foreach (int spuID in spuIDs)
                {
                    DataRow lookupRow = ProjectDataset[CBMProjectTables.tblSPUGroupLookup].NewRow();
                    lookupRow["SPUGroupID"] = id;
                    lookupRow["SPUID"] = spuID;
                    ProjectDataset[CBMProjectTables.tblSPUGroupLookup].Rows.Add(lookupRow);
                }
            }
            projectCreationLookups.SPUGroupToSPUIDLookup.Add(id, spuIDs);
            projectCreationLookups.DefaultSPUIDsBySPUGroupID.Add(id, defaultSPUIDs);
            return id;
        }

        /// <summary>
        /// The default spatial unit names of the user spatial units that the values cover, each
        /// once; values that cover none stop project creation.
        /// </summary>
        private List<string> GetCoveredSpatialUnits(Dictionary<int, string> classifierValues)
        {
            List<string> covered = new List<string>();
            foreach (KeyValuePair<string, string> unit in DefaultSPUNameByUserSPU)
            {
                string[] unitValues = unit.Key.Split(',');
                bool match = true;
                for (int i = 0; i < ClassifierIDs.Count; i++)
                {
                    match &= Covers(ClassifierIDs[i], classifierValues[ClassifierIDs[i]], unitValues[i]);
                }
                if (match && !covered.Contains(unit.Value))
                {
                    covered.Add(unit.Value);
                }
            }
            if (covered.Count == 0)
            {
                // the lookup logs and throws for the missing spatial unit
                covered.Add(DefaultSPUNameByUserSPU[GetUserSPUName(classifierValues)]);
            }
            return covered;
        }

        /// <summary>
        /// True when the value is the unit's value, "?", or an aggregate holding the unit's value.
        /// </summary>
        private bool Covers(int classifierID, string value, string unitValue)
        {
            ClassifierAggregate aggregate;
            return value == unitValue || value == "?" ||
                (classifierIndexing.AggregateValues[classifierID - 1].TryGetValue(value, out aggregate) &&
                 aggregate.ClassifierValues.Exists(cv => cv.Name == unitValue));
        }

        private string GetUserSPUName(Dictionary<int, string> classifierValues)
        {
            return string.Join(",", ClassifierIDs.Select(id => classifierValues[id]).ToArray());
        }

        private string GetDescription(Classifier classifier, string valueName)
        {
            return classifier.ClassifierValues.Find(cv => cv.Name == valueName).Description;
        }
    }
}
