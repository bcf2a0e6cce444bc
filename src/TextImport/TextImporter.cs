/*
 * Reads the tool's text input files into user data lists, keeping the lookups that later files are
 * checked against: one set of value names per classifier, age classes by name, and disturbance
 * type IDs. The classifier, age class and disturbance type parse methods fill those lookups, and
 * the event, inventory, transition and yield parsers receive them as they are when constructed, so
 * those three files have to be parsed first. The constructor that takes a UserDataSet fills the
 * classifier and age class lookups from data that already exists, but it leaves
 * DisturbanceTypeLookup null until ParseDisturbanceTypes runs. Each parser is disposed when its
 * parse call returns, and its result list is kept in a field and also returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data.OleDb;

using WoodStockImportTool.CBM;

using CBMSIT.ProjectCreation;
using CBMSIT.UserData;

using Global;


namespace CBMSIT.TextImport
{
    public class TextImporter
    {
        /// <summary>
        /// Message templates are loaded from string resources when the type is first used; as
        /// public static fields, they are shared by all instances and readable outside this class.
        /// </summary>
        public static string UnexpectedItemInFile = StringUtilities.GetStringResource("CBMSIT_UnexpectedItemInFile");
        public static string AgeClassSizeError = StringUtilities.GetStringResource("CBMSIT_AgeClassSizeError");
        public static string AgeClassNameError = StringUtilities.GetStringResource("CBMSIT_AgeClassNameError");
        public static string ClassifierValueNameError = StringUtilities.GetStringResource("CBMSIT_ClassifierValueNameError");
        public static string UndefinedClassifierValue = StringUtilities.GetStringResource("CBMSIT_UndefinedClassifierValue");
        public static string InvalidClassifierValue = StringUtilities.GetStringResource("CBMSIT_InvalidClassifierValue");
        public static string InvalidBooleanUsingAgeClassToken = StringUtilities.GetStringResource("CBMSIT_InvalidBooleanUsingAgeClassToken");
        public static string InvalidAgeClassIdentifier = StringUtilities.GetStringResource("CBMSIT_InvalidAgeClassIdentifier");
        public static string InvalidAgeToken = StringUtilities.GetStringResource("CBMSIT_InvalidAgeToken");
        public static string InvalidAreaToken = StringUtilities.GetStringResource("CBMSIT_InvalidAreaToken");
        public static string InvalidDelayToken = StringUtilities.GetStringResource("CBMSIT_InvalidDelayToken");
        public static string InvalidEligibilityToken = StringUtilities.GetStringResource("CBMSIT_InvalidEligibilityToken");
        public static string InvalidEfficiencyToken = StringUtilities.GetStringResource("CBMSIT_InvalidEfficiencyToken");
        public static string InvalidSortTypeToken = StringUtilities.GetStringResource("CBMSIT_InvalidSortTypeToken");
        public static string InvalidTargetTypeToken = StringUtilities.GetStringResource("CBMSIT_InvalidTargetTypeToken");
        public static string InvalidRegenDelayToken = StringUtilities.GetStringResource( "CBMSIT_InvalidRegenDelayToken" );
        public static string InvalidResetAgeToken = StringUtilities.GetStringResource( "CBMSIT_InvalidResetAgeToken" );
        public static string InvalidTargetSumToken = StringUtilities.GetStringResource("CBMSIT_InvalidTargetSumToken");
        public static string InvalidPercentToken = StringUtilities.GetStringResource("CBMSIT_InvalidPercentToken");

        public static string InvalidDisturbanceTypeToken = StringUtilities.GetStringResource("CBMSIT_InvalidDisturbanceTypeToken");
        public static string InvalidYearToken = StringUtilities.GetStringResource("CBMSIT_InvalidYearToken");
        public static string ClassifierValueNumberError = StringUtilities.GetStringResource("CBMSIT_ClassifierValueNumberError");
        public static string YieldValueNumberError = StringUtilities.GetStringResource("CBMSIT_YieldValueNumberError");
        public static string InvalidUNFCCCLandClassToken = StringUtilities.GetStringResource("CBMSIT_InvalidUNFCCCLandClassToken");

        /// <summary>
        /// One set for each classifier, in classifier order, holding that classifier's value names
        /// for membership checks.
        /// </summary>
        private HashSet<string>[] ClassifierSets = null;
        /// <summary>
        /// Holds disturbance type IDs, not names; it stays null until ParseDisturbanceTypes runs.
        /// </summary>
        public HashSet<string> DisturbanceTypeLookup = null;

        /// <summary>
        /// Keyed by age class name; a repeated name makes the Add calls that fill it throw
        /// ArgumentException.
        /// </summary>
        public Dictionary<string, AgeClass> AgeClassLookup = new Dictionary<string, AgeClass>();
        /// <summary>
        /// Parsers use this count to know how many classifier tokens to expect on a line.
        /// </summary>
        public int NumberOfClassifiers = 0;
        public int NumberOfAgeClasses = 0;

        private List<Classifier> Classifiers = new List<Classifier>();
        private List<AgeClass> AgeClasses = new List<AgeClass>();
        private List<DisturbanceEvent> DisturbanceEvents;
        private List<DisturbanceType> DisturbanceTypes;
        private List<Inventory> Inventories;
        private List<InitializedInventory> InitializedInventory;
        private List<TransitionRule> Transitions = null;
        private List<Eligibility> Eligibilities = null;
        private List<Yield> Yields = null;

        public TextImporter( ) { }

        public TextImporter( UserDataSet userdata )
        {
            // The count comes from the user data list, and an ArgumentException on a repeated name
            // below ends construction.
            this.NumberOfAgeClasses = userdata.AgeClasses.Count;
            foreach (AgeClass ac in userdata.AgeClasses)
            {
                this.AgeClasses.Add(ac);
                this.AgeClassLookup.Add(ac.Name, ac);
            }
            this.NumberOfClassifiers = userdata.Classifiers.Count;
            int i = 0;

            // The array is sized to the classifier count and filled in the same order, so index i
            // matches the i-th classifier.
            this.ClassifierSets = new HashSet<string>[userdata.Classifiers.Count];
            foreach (Classifier c in userdata.Classifiers)
            {
                HashSet<string> cvs = new HashSet<string>();
                foreach (ClassifierValue cv in c.ClassifierValues) 
                {
                     // HashSet.Add ignores repeated names, so each set holds distinct value names.
                     cvs.Add(cv.Name);
                }
                this.ClassifierSets[i++] = cvs;
            }
        }
 
        public List<Classifier> ParseClassifiers(string Path)
        {
            using (ClassifierParser cp = new ClassifierParser(Path))
            {
                // The parsed list replaces any classifiers already held, and the sets below are
                // rebuilt from it.
                cp.ParseClassifierFile();
                Classifiers = cp.Classifiers;
            }
            NumberOfClassifiers = Classifiers.Count;
            ClassifierSets = new HashSet<string>[NumberOfClassifiers];
            for (int i = 0; i < NumberOfClassifiers; i++) {
                ClassifierSets[i] = new HashSet<string>();
                foreach (ClassifierValue cv in Classifiers[i].ClassifierValues)
                {
                    if (!ClassifierSets[i].Contains(cv.Name))
                    {
                        ClassifierSets[i].Add(cv.Name);
                    }
                }
            }
            return Classifiers;
        }

        public List<AgeClass> ParseAgeClasses(string Path)
        {
            using (AgeClassParser acp = new AgeClassParser(Path))
            {
                acp.ParseAgeClassFile();
                // The parsed list replaces the old one, and a new lookup is built so that earlier
                // names are dropped.
                AgeClasses = acp.AgeClasses;
            }
            AgeClassLookup = new Dictionary<string, AgeClass>();
            for (int i = 0; i < AgeClasses.Count; i++) {
                // Add throws ArgumentException if two age classes share a name.
                AgeClassLookup.Add(AgeClasses[i].Name, AgeClasses[i]);
            }
            NumberOfAgeClasses = AgeClasses.Count;
            return AgeClasses;
        }

        public List<DisturbanceEvent> ParseDisturbanceEvents(string Path)
        {
            // The lookups are passed as they stand now; if disturbance types have not been parsed,
            // a null DisturbanceTypeLookup is passed.
            using (DisturbanceEventsParser dep = new DisturbanceEventsParser(Path, NumberOfClassifiers, ClassifierSets, AgeClassLookup, DisturbanceTypeLookup))
            {
                dep.ParseDisturbanceEventsFile();
                DisturbanceEvents = dep.DisturbanceEvents;
            }
            return DisturbanceEvents;
        }

        public List<DisturbanceType> ParseDisturbanceTypes(string Path)
        {
            using (DisturbanceTypeParser dtp = new DisturbanceTypeParser(Path))
            {
                dtp.ParseDisturbanceTypesFile();
                DisturbanceTypes = dtp.DisturbanceTypes;
            }
            DisturbanceTypeLookup = new HashSet<string>();
            for (int i = 0; i < DisturbanceTypes.Count; i++) {
                // Types are looked up by ID; a repeated ID is kept once.
                DisturbanceTypeLookup.Add( DisturbanceTypes[i].ID);
            }
            return DisturbanceTypes;
        }

        public List<Yield> ParseYields(string Path)
        {
            // Yields get the age class count instead of the age class lookup, as a yield line has
            // one value per age class.
            using (YieldParser yp = new YieldParser(Path, NumberOfClassifiers, NumberOfAgeClasses, ClassifierSets))
            {
                yp.ParseYieldFile();
                Yields = yp.Yields;
            }
            return Yields;
        }

        /// <summary>
        /// Tells the two inventory layouts apart by counting tokens on the first line that isn't a
        /// comment or blank. More than NumberOfClassifiers + 8 tokens means the initialized layout.
        /// With 3 classifiers, 12 tokens is initialized and 11 is plain. This requires the
        /// classifiers to be parsed first.
        /// </summary>
        public InventoryFileType IdentifyInventoryFile(string Path)
        {
            InventoryFileType FileType;

            using (StreamReader sr = new StreamReader(File.OpenRead(Path)))
            {
                string line; 
                // Skips lines that start with "!" and blank lines; a file with no other line reads
                // as an empty one.
                do 
                { 
                    line = sr.ReadLine();
                } while (line != null && (line.Trim().StartsWith("!") || (line.Trim() == "")));

                // When the file has nothing but comments and blanks, the line is null and yields
                // no tokens, so the file is read as a plain inventory.
                string[] itemizedLine = (line ?? "").Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (itemizedLine.Length > NumberOfClassifiers + 8)
                {
                    FileType = InventoryFileType.InitializedInventory;
                }
                else
                {
                    FileType = InventoryFileType.Inventory;
                }
            }
            return FileType;
        }

        public List<InitializedInventory> ParseInitializedInventory(string Path)
        {
            // The same InventoryParser reads both layouts; the method called decides which one is
            // parsed.
            using (InventoryParser ip = new InventoryParser(Path, this.NumberOfClassifiers, ClassifierSets , AgeClassLookup, DisturbanceTypeLookup))
            {
                ip.ParseInitializedInventoryFile();
                InitializedInventory = ip.InitializedInventory;
            }
            return InitializedInventory;    
        }

        public List<Inventory> ParseInventory(string Path)
        {
            using (InventoryParser ip = new InventoryParser(Path, this.NumberOfClassifiers, this.ClassifierSets, AgeClassLookup, DisturbanceTypeLookup))
            {
                ip.ParseInventoryFile();
                Inventories = ip.Inventories;
            }
            return Inventories;
        }

        public List<TransitionRule> ParseTransitionRules(string Path)
        {
            using (TransitionRuleParser trp = new TransitionRuleParser(Path, NumberOfClassifiers, ClassifierSets, AgeClassLookup, DisturbanceTypeLookup))
            {
                trp.ParseTransitionRuleFile();
                Transitions = trp.Transitions;
            }
            return Transitions;
        }
        
        public List<Eligibility> ParseEligibilities( string Path)
        {
            EligibilityParser elp = new EligibilityParser();
            elp.ParseEligibiltyFile();
            return Eligibilities;
        }
    }

    public class EligibilityParser
    {
        public void ParseEligibiltyFile()
        {
        }
        private void ParseEligibilty()
        {
        }
    }
}
