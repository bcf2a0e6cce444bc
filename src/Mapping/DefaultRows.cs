using System.Collections.Generic;
using System.Data;
using CBMSIT.ProjectCreation;

namespace CBMSIT.Mapping
{
    /// <summary>
    /// The default disturbance type, species type and non-forest type rows by their names: the
    /// names the user maps to and the rows the writers copy from.
    /// </summary>
    public class DefaultRows
    {
        public Dictionary<string, DataRow> DefaultDisturbanceTypeRowsByName = new Dictionary<string, DataRow>();
        public Dictionary<string, DataRow> DefaultSpeciesTypeRowsByName = new Dictionary<string, DataRow>();
        public Dictionary<string, DataRow> DefaultNonForestTypeRowsByName = new Dictionary<string, DataRow>();

        public DefaultRows(CBMDefaultsLookup lookup)
        {
            foreach (DataRow row in lookup.tblDisturbanceTypeDefault.Rows)
                DefaultDisturbanceTypeRowsByName.Add(row["DistTypeName"].ToString(), row);
            foreach (DataRow row in lookup.tblSpeciesTypeDefault.Rows)
                DefaultSpeciesTypeRowsByName.Add(row["SpeciesTypeName"].ToString(), row);
            foreach (DataRow row in lookup.tblNonForestTypeDefault.Rows)
                DefaultNonForestTypeRowsByName.Add(row["NonForestTypeName"].ToString(), row);
        }
    }
}
