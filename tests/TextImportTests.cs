/*
 * Tests for the text importer that build a user data set from the shared files in data/import,
 * then feed small temporary files to each parser. The tests check the parsed values, the single
 * error that a bad token leaves, how a spatial reference column ends a row, and that the parser
 * lets go of each file. The importer is stateful: classifiers, age classes and disturbance types
 * are parsed first on one instance, and later parsers run on that same instance. The static error
 * pool is cleared before each test, and the collection attribute keeps tests that read it from
 * running in parallel.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CBMSIT.TextImport;
using CBMSIT.UserData;
using Xunit;

namespace CBMSIT.Tests
{
    /// <summary>
    /// The import of each file of the file set in data/import, then the parsers' error paths and
    /// branches. Every test reads ParseException.ErrorPool, which is static.
    /// </summary>
    [Collection("ErrorPool")]
    public class TextImportTests : IDisposable
    {
        /// <summary>
        /// The small file set that the import, project creation and dialog tests share.
        /// </summary>
        public static readonly string DataDir =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "import");

        /// <summary>
        /// A run of -1 tokens that stands for the eligibility columns of a disturbance event row.
        /// The trailing space lets it be joined straight to the columns that follow. The first
        /// event in data/import is expected to hold -1 in every eligibility parameter.
        /// </summary>
        const string NoEligibility =
            "-1 -1 -1 -1 -1 -1 -1 -1 -1 -1 -1 -1 -1 -1 -1 -1 -1 -1 -1 -1 -1 ";

        /// <summary>
        /// xUnit makes a new class instance for each test, so the Guid gives every test its own
        /// temporary directory.
        /// </summary>
        readonly string tempDir = Path.Combine(Path.GetTempPath(), "cbmsit-" + Guid.NewGuid());

        public TextImportTests()
        {
            // ErrorPool is static and collects errors across parses, so it must be emptied before
            // each test for Assert.Empty and Assert.Single to see only this test's errors.
            ParseException.ErrorPool.Clear();
            Directory.CreateDirectory(tempDir);
        }

        public void Dispose()
        {
            // Deletes the directory recursively, together with input.txt. The test at File.Open
            // checks that the parser has already closed that file.
            Directory.Delete(tempDir, true);
        }

        /// <summary>
        /// Imports data/import in the order a caller uses, parsing inventoryFile as
        /// IdentifyInventoryFile chooses.
        /// </summary>
        public static UserDataSet Import(string inventoryFile)
        {
            // One importer is used for every file, so the classifiers, age classes and disturbance
            // types parsed here are on that same importer when the inventory, events, transitions
            // and yields are parsed.
            TextImporter importer = new TextImporter();
            UserDataSet data = new UserDataSet();
            data.Classifiers = importer.ParseClassifiers(Path.Combine(DataDir, "classifiers.txt"));
            data.AgeClasses = importer.ParseAgeClasses(Path.Combine(DataDir, "ageclasses.txt"));
            data.DisturbanceTypes = importer.ParseDisturbanceTypes(Path.Combine(DataDir, "disturbancetypes.txt"));
            string inventory = Path.Combine(DataDir, inventoryFile);
            // Only one of the two inventory lists is filled: the other stays null, and the
            // inventory tests assert that.
            if (importer.IdentifyInventoryFile(inventory) == InventoryFileType.InitializedInventory)
            {
                data.InitializedInventory = importer.ParseInitializedInventory(inventory);
            }
            else
            {
                data.Inventories = importer.ParseInventory(inventory);
            }
            data.DisturbanceEvents = importer.ParseDisturbanceEvents(Path.Combine(DataDir, "events.txt"));
            data.TransitionRules = importer.ParseTransitionRules(Path.Combine(DataDir, "transitions.txt"));
            data.Yields = importer.ParseYields(Path.Combine(DataDir, "yields.txt"));
            return data;
        }

        [Fact]
        public void ClassifiersAreNumberedInFileOrderWithTheirValuesAndAggregate()
        {
            UserDataSet data = Import("inventory.txt");

            Assert.Empty(ParseException.ErrorPool);
            Assert.Equal(new[] { "Species", "Region" }, data.Classifiers.Select(c => c.Name));
            // IDs count from 1 and Index counts from 0, so the second classifier, Region, has ID 2
            // and Index 1.
            Assert.Equal(new[] { 1, 2 }, data.Classifiers.Select(c => c.ID));
            Assert.Equal(new[] { 0, 1 }, data.Classifiers.Select(c => c.Index));
            Assert.Equal(new[] { "Region one", "Region two" },
                data.Classifiers[1].ClassifierValues.Select(v => v.Description));
            ClassifierAggregate forest = Assert.Single(data.Classifiers[0].AggregatesValues);
            Assert.Equal("Forest", forest.Name);
            Assert.Equal(new[] { "SW", "HW" }, forest.ClassifierValues.Select(v => v.Name));
        }

        [Fact]
        public void AgeClassesStartWhereThePreviousOnesEnd()
        {
            UserDataSet data = Import("inventory.txt");

            Assert.Empty(ParseException.ErrorPool);
            Assert.Equal(new[] { "AC0", "AC1", "AC2" }, data.AgeClasses.Select(a => a.Name));
            // AC1 starts at year 1 and AC2 at year 11; the event test below expects these same
            // starts.
            Assert.Equal(new[] { 0, 1, 11 }, data.AgeClasses.Select(a => a.StartYear));
        }

        [Fact]
        public void DisturbanceTypesTakeTheIdentifierAndTheDescriptionAsName()
        {
            UserDataSet data = Import("inventory.txt");

            Assert.Empty(ParseException.ErrorPool);
            Assert.Equal(new[] { "fire", "harvest" }, data.DisturbanceTypes.Select(d => d.ID));
            Assert.Equal(new[] { "Wildfire", "Clear-cut harvest" }, data.DisturbanceTypes.Select(d => d.Name));
        }

        [Fact]
        public void InventoryRowsHoldAgesOrAgeClassStarts()
        {
            UserDataSet data = Import("inventory.txt");

            Assert.Empty(ParseException.ErrorPool);
            Assert.Null(data.InitializedInventory);
            Assert.Equal(3, data.Inventories.Count);
            Inventory first = data.Inventories[0];
            // Row classifier values are read at 1 and 2, the IDs of Species and Region, not their
            // 0-based indexes.
            Assert.Equal(new[] { "SW", "R1" }, new[] { first.ClassifierValues[1], first.ClassifierValues[2] });
            Assert.False(first.UsingAgeClass);
            Assert.Equal(30, first.Age);
            Assert.Equal(100.5, first.Area);
            Assert.Equal(-1, first.SpatialReference);
            Inventory second = data.Inventories[1];
            Assert.True(second.UsingAgeClass);
            Assert.Equal("AC1", second.ageClass.Name);
            // The row names age class AC1, and its Age is 1, the StartYear of AC1, instead of a
            // year read from the file.
            Assert.Equal(1, second.Age);
            Assert.Equal(2, second.Delay);
            Assert.Equal(new[] { "fire", "harvest" }, new[] { second.HistoricDisturbance, second.MostRecentDisturbance });
        }

        [Fact]
        public void InitializedInventoryRowsFillTheirFieldsInFileOrder()
        {
            UserDataSet data = Import("initinventory.txt");

            Assert.Empty(ParseException.ErrorPool);
            Assert.Null(data.Inventories);
            Assert.Equal(2, data.InitializedInventory.Count);
            InitializedInventory row = data.InitializedInventory[0];
            Assert.Equal("SW", row.ClassifierValues[1]);
            // The Kyoto flags come first among the numeric fields, and the spatial reference, age
            // and area follow them.
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 1 }, row.KyotoFlags);
            Assert.Equal(-1, row.SpatialReference);
            Assert.Equal(30, row.Age);
            Assert.Equal(100.5f, row.Area);
            Assert.Equal("fire", row.CreationDisturbance);
            Assert.Equal(1f, row.VFSoilPoolC_AG);
            Assert.Equal(13f, row.PSoilPoolC);
            Assert.Equal(new[] { 1, 2, 5 }, new[] { row.ManagementTypeID, row.MaturityTypeID, row.YearsInState });
            Assert.Equal(21f, row.SWMerchantableBiomassCarbon);
            Assert.Equal(32.5f, row.HWFineRootBiomassCarbon);
        }

        [Fact]
        public void DisturbanceEventsHoldCriteriaTargetsAndAgeClassStarts()
        {
            UserDataSet data = Import("inventory.txt");

            Assert.Empty(ParseException.ErrorPool);
            Assert.Equal(3, data.DisturbanceEvents.Count);
            DisturbanceEvent plain = data.DisturbanceEvents[0];
            // "?" is kept as the literal classifier value, here in the Region slot.
            Assert.Equal("?", plain.ClassifierValues[2]);
            Assert.All(plain.AgeClasses, a => Assert.Equal(-1, a));
            Assert.All(plain.EligibilityParameters, e => Assert.Equal(-1, e));
            Assert.Equal(SortType.MERCHCSORT_TOTAL, plain.Sort);
            Assert.Equal(TargetType.Area, plain.target);
            Assert.Equal(10, plain.TargetSum);
            Assert.Equal("fire", plain.DisturbanceType);
            Assert.Equal(1, plain.DisturbanceYear);
            DisturbanceEvent criteria = data.DisturbanceEvents[1];
            Assert.Equal(new[] { 40, 200, -1, -1 }, criteria.AgeClasses);
            Assert.Equal(10, criteria.EligibilityParameters[0]);
            Assert.Equal(TargetType.Proportion, criteria.target);
            DisturbanceEvent byAgeClass = data.DisturbanceEvents[2];
            // The third event gives its ages by age class, and they are stored as class starts: 1
            // for AC1 and 11 for AC2.
            Assert.Equal(new[] { 1, 11, 1, 11 }, byAgeClass.AgeClasses);
            Assert.Equal(0.9, byAgeClass.Efficiency);
            Assert.Equal(TargetType.Merchantable, byAgeClass.target);
        }

        [Fact]
        public void TransitionRulesHoldTargetsPercentsAndAgeClassEnds()
        {
            UserDataSet data = Import("inventory.txt");

            Assert.Empty(ParseException.ErrorPool);
            Assert.Equal(new[] { 60.0, 30, 50 }, data.TransitionRules.Select(r => r.Percent));
            TransitionRule rule = data.TransitionRules[2];
            // The third rule gives its age classes as 10 and 20, the values this test expects for
            // the ends of its classes.
            Assert.Equal(new[] { 10, 20, 10, 20 }, rule.AgeClasses);
            Assert.Equal("harvest", rule.DisturbanceType);
            Assert.Equal(new[] { "HW", "R2" }, new[] { rule.TargetClassifierValues[1], rule.TargetClassifierValues[2] });
            Assert.Equal(2, rule.RegenDelay);
            Assert.Equal("?", data.TransitionRules[0].SourceClassifierValues[2]);
        }

        [Fact]
        public void YieldsHoldClassifiersSpeciesAndOneValuePerAgeClass()
        {
            UserDataSet data = Import("inventory.txt");

            Assert.Empty(ParseException.ErrorPool);
            Assert.Equal(3, data.Yields.Count);
            Yield wildcard = data.Yields[1];
            Assert.Equal(new[] { "HW", "?" }, new[] { wildcard.Classifiers[1], wildcard.Classifiers[2] });
            Assert.Equal("HW", wildcard.SpeciesClassifier);
            // The yield curve has three values, one for each of the three age classes in
            // ageclasses.txt.
            Assert.Equal(new[] { 0.0, 30, 90 }, wildcard.YieldCurve);
        }

        /// <summary>
        /// Each parser stops at its first bad token, and lets go of the file; a disturbance type or
        /// yield file used to loop forever on one, hence the time limit.
        /// </summary>
        [Theory]
        [InlineData("classifiers", "_CLASSIFIER Species\nSW \"Softwood\"\n_AGGREGATE All SW XX\n", 3, "XX")]
        [InlineData("ageclasses", "AC0 0\nAC1 ten\n", 2, null)]
        [InlineData("disturbancetypes", "fire \"Wildfire\"\n5 \"Bad\"\n", 2, null)]
        [InlineData("disturbancetypes", "fire \"Wildfire\"\nharvest Clear cut\n", 2, null)]
        [InlineData("inventory", "! header\nSW R1 false old 100 0 0 fire fire\n", 2, "old")]
        [InlineData("initinventory", "SW R1 0 0 0 0 0 0 -1 x\n", 1, null)]
        [InlineData("events", "! header\n? XX true\n", 2, "XX")]
        [InlineData("transitions", "! header\nSW R1 false 0 9 0 9 flood SW R1 0 0 100\n", 2, "flood")]
        [InlineData("yields", "SW R1 SW 1 2 3\nXX R1 SW 1 2 3\n", 2, null)]
        [InlineData("yields", "SW R1 SW 1 2 3\nSW R1 \"SW\" 1 2 3\n", 2, null)]
        public async Task BadValueLeavesOneErrorNamingFileAndLine(string fileKind, string text, int line, string value)
        {
            // Each row of inline data gives the file kind, its text, the 1-based line of the bad
            // token and a token that the message must contain. When that token is null, the
            // message is not checked.
            string path = WriteFile(text);
            TextImporter importer = LoadedImporter();

            // The parse runs on the thread pool so that a parser that never returns makes this
            // test fail after ten seconds, instead of hanging the run.
            Task parse = Task.Run(() => Parse(importer, fileKind, path));
            Assert.True(await Task.WhenAny(parse, Task.Delay(10000)) == parse, "The parse did not end.");
            // Awaiting the finished task rethrows any exception the parser threw, so a throwing
            // parser fails the test.
            await parse;

            // Opening with FileShare.None works only when no other handle holds the file, so this
            // checks that the parser closed it even though it stopped at an error.
            File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            ParseException error = Assert.Single(ParseException.ErrorPool);
            Assert.Equal(path, error.file);
            Assert.Equal(line, error.LineNumber);
            if (value != null)
            {
                Assert.Contains(value, error.Message);
            }
        }

        /// <summary>
        /// A spatial reference ends its row, and the next row is read from the next line; a plain
        /// inventory row with one still has too few columns to count as initialized.
        /// </summary>
        [Theory]
        [InlineData("inventory", "SW R1 false 30 1 0 0 fire fire 7\nSW R1 false 30 1 0 0 fire fire\n")]
        [InlineData("events", "SW ? false -1 -1 -1 -1 " + NoEligibility + "1 2 A 10 fire 1 7\n" +
            "SW ? false -1 -1 -1 -1 " + NoEligibility + "1 2 A 10 fire 2\n")]
        [InlineData("transitions", "SW ? false -1 -1 -1 -1 fire HW ? 0 0 60 7\nSW ? false -1 -1 -1 -1 fire HW ? 0 0 60\n")]
        [InlineData("transitions", "SW,?,false,-1,-1,-1,-1,fire,HW,?,0,0,60,7\r\nSW,?,false,-1,-1,-1,-1,fire,HW,?,0,0,60\r\n")]
        public void SpatialReferenceEndsItsRowAndTheNextRowParses(string fileKind, string text)
        {
            string path = WriteFile(text);
            TextImporter importer = LoadedImporter();
            int[] references;

            switch (fileKind)
            {
                case "inventory":
                    // A tenth column, the spatial reference, must still leave the file identified
                    // as a plain inventory.
                    Assert.Equal(InventoryFileType.Inventory, importer.IdentifyInventoryFile(path));
                    references = importer.ParseInventory(path).Select(r => r.SpatialReference).ToArray();
                    break;
                case "events":
                    references = importer.ParseDisturbanceEvents(path).Select(r => r.SpatialReference).ToArray();
                    break;
                default:
                    references = importer.ParseTransitionRules(path).Select(r => r.SpatialReference).ToArray();
                    break;
            }

            Assert.Empty(ParseException.ErrorPool);
            // The first row takes 7 from its extra column, and the second row, which has none,
            // gets -1. The last case checks this with comma separators and CRLF line ends.
            Assert.Equal(new[] { 7, -1 }, references);
        }

        /// <summary>
        /// A file may start with a numeric classifier value, as any later row may.
        /// </summary>
        [Theory]
        [InlineData("inventory", "1 false 30 100 0 0 fire fire\n")]
        [InlineData("events", "1 false -1 -1 -1 -1 " + NoEligibility + "1 2 A 10 fire 1\n")]
        [InlineData("transitions", "1 false -1 -1 -1 -1 fire 2 0 0 100\n")]
        public void ANumericClassifierValueMayStartTheFile(string fileKind, string text)
        {
            TextImporter importer = LoadedImporter();
            // The Site classifier has the numeric values 1 and 2, so each row in the inline data
            // starts with one numeric classifier column.
            importer.ParseClassifiers(WriteFile("_CLASSIFIER Site\n1 \"Good\"\n2 \"Poor\"\n"));

            // The row text is written to the same input.txt after the classifier file has already
            // been parsed.
            Assert.Single(Parse(importer, fileKind, WriteFile(text)));
            Assert.Empty(ParseException.ErrorPool);
        }

        /// <summary>
        /// The last inventory row is kept without a line break after it, with or without a spatial
        /// reference.
        /// </summary>
        [Theory]
        [InlineData("SW R1 false 30 1 0 0 fire fire", -1)]
        [InlineData("SW R1 false 30 1 0 0 fire fire 7", 7)]
        public void TheLastInventoryRowNeedsNoLineBreak(string text, int reference)
        {
            // The text has no trailing newline, so the last row ends at end of file, either after
            // the disturbance columns or after the spatial reference.
            Inventory row = Assert.Single(LoadedImporter().ParseInventory(WriteFile(text)));
            Assert.Empty(ParseException.ErrorPool);
            Assert.Equal(reference, row.SpatialReference);
        }

        /// <summary>
        /// An importer that holds the classifiers, age classes and disturbance types of data/import.
        /// </summary>
        static TextImporter LoadedImporter()
        {
            TextImporter importer = new TextImporter();
            importer.ParseClassifiers(Path.Combine(DataDir, "classifiers.txt"));
            importer.ParseAgeClasses(Path.Combine(DataDir, "ageclasses.txt"));
            importer.ParseDisturbanceTypes(Path.Combine(DataDir, "disturbancetypes.txt"));
            return importer;
        }

        /// <summary>
        /// It returns the non-generic IList so that every parser's list type fits one signature.
        /// Any file kind not listed, including "yields", goes to ParseYields.
        /// </summary>
        static IList Parse(TextImporter importer, string fileKind, string path)
        {
            switch (fileKind)
            {
                case "classifiers": return importer.ParseClassifiers(path);
                case "ageclasses": return importer.ParseAgeClasses(path);
                case "disturbancetypes": return importer.ParseDisturbanceTypes(path);
                case "inventory": return importer.ParseInventory(path);
                case "initinventory": return importer.ParseInitializedInventory(path);
                case "events": return importer.ParseDisturbanceEvents(path);
                case "transitions": return importer.ParseTransitionRules(path);
                default: return importer.ParseYields(path);
            }
        }

        string WriteFile(string text)
        {
            // Every call writes the same input.txt and overwrites the last one, so a test must
            // parse one file before it writes the next.
            string path = Path.Combine(tempDir, "input.txt");
            File.WriteAllText(path, text);
            return path;
        }
    }
}
