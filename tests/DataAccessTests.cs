/*
 * Tests the data-access layer against throwaway database files: the defaults lookup read from a
 * made-up defaults database, the project data set writing edits back to its file, and the database
 * object's statements and scalar reads. Each test creates its own file through TestDatabases, so
 * the tests share no state.
 */
using System.Data;
using System.IO;
using System.Linq;
using CBMSIT.Controllers;
using CBMSIT.Mapping;
using CBMSIT.ProjectCreation;
using Xunit;

namespace CBMSIT.Tests
{
    public class DataAccessTests
    {
        [Fact]
        public void DefaultsLookupReadsEachKindOfDefault()
        {
            CBMDefaultsLookup lookup = new CBMDefaultsLookup(TestDatabases.CreateDefaults(TestDatabases.NewFile()));
            // Select returns every matching row, and taking [0] throws IndexOutOfRangeException if
            // the made-up defaults hold no such climate row.
            DataRow climate = lookup.tblClimateDefault.Select("DefaultSPUID = 2 AND Year = 2000")[0];
            Assert.Equal(530.0, climate["MeanAnnualPrecip"]);
            // The spatial unit is looked up by name first, and the id found there is then used to
            // fetch its eco boundary.
            int spuid = lookup.DefaultSPUIDsByName["Northland - Uplands"];
            Assert.Equal(2, lookup.GetDefaultEcoBoundary(spuid));
            DataRow dm = lookup.tblDMAssociationDefault.Select("DefaultDisturbanceTypeID = 3 AND DefaultEcoBoundaryID = 2")[0];
            Assert.Equal(32L, dm["DMID"]);
            Assert.Equal(ProjectDisturbanceCriteriaTypes.MinTimeSinceLastDisturbance,
                lookup.SITtoProjectDBCriteriaTypeIDLookup[SITDisturbanceCriteriaTypes.MinYearsSinceDist]);
            // The test expects the lookup's values to cover 25 distinct project criteria types.
            Assert.Equal(25, lookup.SITtoProjectDBCriteriaTypeIDLookup.Values.Distinct().Count());
            // DefaultRows is built on the lookup and indexes species type rows by name; comparing
            // ItemArray checks every column in table order.
            DataRow pine = new DefaultRows(lookup).DefaultSpeciesTypeRowsByName["Pine"];
            Assert.Equal(new object[] { 2L, "Pine", 1L, 200L, 2L }, pine.ItemArray);
        }

        [Fact]
        public void ProjectDataSetSavesAddedChangedAndDeletedRows()
        {
            string path = TestDatabases.NewFile();
            CBMDBObject db = new CBMDBObject(path);
            db.ExecuteSQLNonQuery("CREATE TABLE tblAgeClass (AgeClassID INTEGER PRIMARY KEY, ClassSize INTEGER)");
            db.ExecuteSQLNonQuery("INSERT INTO tblAgeClass VALUES (1, 10)");
            db.ExecuteSQLNonQuery("INSERT INTO tblAgeClass VALUES (2, 20)");

            CBMProjectDataSet project = new CBMProjectDataSet(path, new ProjectCreationStatus());
            DataTable table = project[CBMProjectTables.tblAgeClass];
            // One edit of each kind: row 1 changes, row 2 is deleted and row 7 is added, all held
            // only in memory until UpdateAllChanges.
            table.Rows[0]["ClassSize"] = 15;
            table.Rows[1].Delete();
            table.Rows.Add(7, 70);
            // The maximum already includes the unsaved added row, so it gives 7.
            Assert.Equal(7, project.GetMaxValue("AgeClassID", CBMProjectTables.tblAgeClass));
            project.UpdateAllChanges();
            project.Close();

            // The reopened data set reads from the file, so "1 15 7 70" shows that the change, the
            // deletion and the insert all reached the database.
            CBMProjectDataSet reopened = new CBMProjectDataSet(path, new ProjectCreationStatus());
            DataRow[] rows = reopened["tblAgeClass"].Select("", "AgeClassID");
            Assert.Equal("1 15 7 70", string.Join(" ", rows.SelectMany(r => r.ItemArray)));
            reopened.Close();
        }

        /// <summary>
        /// A matching row yields its value as a string, a query with no row yields "-1", and an
        /// aggregate over no rows yields "0".
        /// </summary>
        [Theory]
        [InlineData("SELECT Name FROM t WHERE ID = 1", "one")]
        [InlineData("SELECT Name FROM t WHERE ID = 9", "-1")]
        [InlineData("SELECT MAX(ID) FROM t WHERE ID = 9", "0")]
        public void DBObjectRunsStatementsAndScalars(string sql, string expected)
        {
            CBMDBObject db = new CBMDBObject(TestDatabases.NewFile());
            db.ExecuteSQLNonQuery("CREATE TABLE t (ID INTEGER, Name VARCHAR(10))");
            db.ExecuteSQLNonQuery("INSERT INTO t VALUES (1, 'one')");
            Assert.Equal(1, db.GetDataTable("SELECT * FROM t").Rows.Count);
            Assert.Equal(expected, db.ReturnSQLScalar(sql));
        }
    }
}
