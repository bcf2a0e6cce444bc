/*
 * Writes inventory records from two optional sources, plain and initialized, both through
 * AddInventory. AddInventory prepends the classifier set and SPUID columns, takes a new
 * InventoryID and appends it to the list kept for that classifier set name. Each initialized row
 * also gets a tblSVLAttributes row, filled from its Kyoto flags and, by reflection, from its
 * public fields that share a name with a column. After both sources are written,
 * WriteGCAssociations walks the recorded lists and links each record to its growth curve, logging
 * records that have none instead of failing.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using CBMSIT.Controllers;
using CBMSIT.UserData;

namespace CBMSIT.ProjectCreation.Writers
{
    public class InventoryWriter : AbstractWriter
    {
        /// <summary>
        /// Supplies the SPUID of each record's classifier values.
        /// </summary>
        private SpatialUnitWriter SPUWriter;

        public InventoryWriter(AbstractWriter parent, SpatialUnitWriter SPUWriter)
            : base(parent)
        {
            this.SPUWriter = SPUWriter;
        }

        /// <summary>
        /// Writes a tblInventory row per inventory and initialized inventory row, an initialized
        /// row's flags, pools and biomass in tblSVLAttributes, and then the growth curve of each
        /// inventory record.
        /// </summary>
        public void WriteInventory()
        {
            Status.AppendStatus(GeneratingInventoryStatusString);
            // A null source is skipped. When both sources are present, IDs continue across them in
            // the order they are written.
            if (userdata.Inventories != null)
            {
                foreach (Inventory row in userdata.Inventories)
                {
                    // Arguments alternate column name and value. A historic or last-pass
                    // disturbance type that is missing from the lookup throws
                    // KeyNotFoundException.
                    AddInventory(row.ClassifierValues, "Age", row.Age, "Area", row.Area,
                        "SVOID", row.SpatialReference, "Delay", row.Delay,
                        "UNFCCCLandClass", row.UNFCCCLandClass,
                        "HistoricDistTypeID", projectCreationLookups.UserDistTypeIDToDistTypeIDLookup[row.HistoricDisturbance],
                        "LastPassDistTypeID", projectCreationLookups.UserDistTypeIDToDistTypeIDLookup[row.MostRecentDisturbance]);
                }
            }
            if (userdata.InitializedInventory != null)
            {
                // every other value of a row goes to the column of its name
                FieldInfo[] fields = typeof(InitializedInventory).GetFields().Where(field =>
                    ProjectDataset[CBMProjectTables.tblSVLAttributes].Columns.Contains(field.Name)).ToArray();
                foreach (InitializedInventory row in userdata.InitializedInventory)
                {
                    // Initialized rows set only Age, Area and SVOID in tblInventory; their other
                    // values go into the attributes row.
                    int inventoryID = AddInventory(row.ClassifierValues, "Age", row.Age, "Area", row.Area,
                        "SVOID", row.SpatialReference);
                    DataRow svl = ProjectDataset[CBMProjectTables.tblSVLAttributes].NewRow();
                    svl["InventoryID"] = inventoryID;
                    // Flag i goes into column "KyotoFlag" + (i + 1), so three flags fill
                    // KyotoFlag1 to KyotoFlag3. A flag with no matching column throws
                    // ArgumentException.
                    for (int i = 0; i < row.KyotoFlags.Count; i++)
                    {
                        svl["KyotoFlag" + (i + 1)] = row.KyotoFlags[i];
                    }
                    foreach (FieldInfo field in fields)
                    {
                        svl[field.Name] = field.GetValue(row);
                    }
                    ProjectDataset[CBMProjectTables.tblSVLAttributes].Rows.Add(svl);
                }
            }
            // Called after both loops, so every InventoryID recorded above can be associated.
            WriteGCAssociations();
        }

        /// <summary>
        /// Returns the new InventoryID, which the initialized path needs for its attributes row.
        /// </summary>
        private int AddInventory(Dictionary<int, string> classifierValues, params object[] ColumnsAndValues)
        {
            string name = classifierIndexing.GetClassifierSetName(classifierValues);
            // Placed before the caller's pairs, so every record gets ClassifierSetID and SPUID
            // whichever source it came from.
            object[] setAndSPU = { "ClassifierSetID", projectCreationLookups.GetClassifierSetID(name),
                "SPUID", SPUWriter.GetSPUID(classifierValues) };
            int inventoryID = ProjectDataset.AddRowWithNextID(CBMProjectTables.tblInventory, "InventoryID",
                setAndSPU.Concat(ColumnsAndValues).ToArray());
            // The first record with a name creates its list, and later ones append. Two rows with
            // the same classifiers might give ["set A"] = [5, 6].
            if (!projectCreationLookups.InventoryIDsByClassifier.ContainsKey(name))
            {
                projectCreationLookups.InventoryIDsByClassifier.Add(name, new List<int>());
            }
            projectCreationLookups.InventoryIDsByClassifier[name].Add(inventoryID);
            return inventoryID;
        }

        /// <summary>
        /// Associates each inventory record with its growth curve; records that no growth curve
        /// matches are logged, with their count.
        /// </summary>
        private void WriteGCAssociations()
        {
            // Built once before the loops, so each inventory record is resolved with one
            // dictionary lookup.
            Dictionary<int, int> gcidByInventoryID = GetGCIDByInventoryID();
            int missing = 0;
            foreach (KeyValuePair<string, List<int>> pair in projectCreationLookups.InventoryIDsByClassifier)
            {
                foreach (int inventoryID in pair.Value)
                {
                    int gcID;
                    // TryGetValue lets a record without a growth curve be logged instead of
                    // throwing.
                    if (gcidByInventoryID.TryGetValue(inventoryID, out gcID))
                    {
                        ProjectDataset.AddRow(CBMProjectTables.tblGCAssociation,
                            "InventoryID", inventoryID, "GCID", gcID);
                    }
                    else
                    {
                        Log.WriteLine(string.Format(MissingGCAssociationFound, inventoryID, pair.Key));
                        missing++;
                    }
                }
            }
            // The total is logged only when at least one record was missing its growth curve.
            if (missing > 0)
            {
                Log.WriteLine(string.Format(MissingGCAssociationsCount, missing));
            }
        }
    }
}
