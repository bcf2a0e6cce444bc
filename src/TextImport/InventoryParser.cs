/*
 * Parses two inventory text formats into rows. Each field is checked against lookups supplied by
 * the caller: classifier value sets by position, age classes by name and disturbance types by
 * name. The constructor stores the lookups and opens the file through a lexer. The caller then
 * calls ParseInventoryFile or ParseInitializedInventoryFile, which step past one leading line
 * break or comment token and hand the lexer to the matching row loop. Results are read from
 * Inventories or InitializedInventory. Each loop reads fields in a fixed order, adds a row only
 * once every field has passed, and stops at the first bad token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CBMSIT.UserData;

namespace CBMSIT.TextImport
{
    public class InventoryParser : IDisposable
    {
        /// <summary>
        /// Rows from ParseInventory, each added only after its whole row, line ending included, has
        /// been read; nothing clears the list, so a second parse adds to the same list.
        /// </summary>
        public List<CBMSIT.UserData.Inventory> Inventories = new List<CBMSIT.UserData.Inventory>();
        /// <summary>
        /// Rows from ParseInitializedInventory, added under the same rule that every field and the
        /// line ending must pass first.
        /// </summary>
        public List<CBMSIT.UserData.InitializedInventory> InitializedInventory = new List<CBMSIT.UserData.InitializedInventory>();

        /// <summary>
        /// Indexed from zero by classifier position, while the rows' ClassifierValues keys start at
        /// one; each set holds the values allowed at that position.
        /// </summary>
        private HashSet<string>[] ClassifierSets;
        /// <summary>
        /// Keyed by age class name; a row that uses age classes takes its Age from the StartYear of
        /// the class it names.
        /// </summary>
        private Dictionary<string, AgeClass> AgeClassLookup;
        /// <summary>
        /// Holds the names accepted for both the historic and the most recent disturbance of a
        /// plain inventory row.
        /// </summary>
        private HashSet<string> DisturbanceTypeLookup;
        private Lexer lexer;
        /// <summary>
        /// Count of leading classifier columns on every row of either format; it sets how many
        /// ClassifierSets entries are consulted.
        /// </summary>
        private int NumberOfClassifiers;
        /// <summary>
        /// ClassifierSets must hold at least NumberOfClassifiers sets, indexed by classifier
        /// position from zero. The file is opened at once, and the stream is held by the lexer
        /// until Dispose.
        /// </summary>
        public InventoryParser(string Path,
            int NumberOfClassifiers, HashSet<string>[] ClassifierSets,
            Dictionary<string, AgeClass> AgeClassLookup,
            HashSet<string> DisturbanceTypeLookup)
        {
            this.NumberOfClassifiers = NumberOfClassifiers;
            this.ClassifierSets = ClassifierSets;
            this.AgeClassLookup = AgeClassLookup;
            this.DisturbanceTypeLookup = DisturbanceTypeLookup;
            // File.OpenRead throws here if the path can't be opened, before any lookup is used.
            lexer = new Lexer(new ReadAheadStream(
                System.IO.File.OpenRead(Path)));
        }

        /// <summary>
        /// Closes the file, which the lexer otherwise holds open until it reads the end.
        /// </summary>
        public void Dispose()
        {
            // Only the lexer is released; the parsed lists remain readable after disposal.
            lexer.Dispose();
        }
        /// <summary>
        /// Entry point for the plain inventory format. Only one leading line break or comment token
        /// is stepped past here, and the token after it is read by ParseInventory as the first
        /// token of a row.
        /// </summary>
        public void ParseInventoryFile()
        {
            Token currentToken = lexer.GetCurrent();
            switch (currentToken.Data.Name)
            {

                case "LF":
                case "CR":
                case "CRLF":
                case "CommentLine":
                    lexer.GetNextToken(true);
                    ParseInventory();
                    break;
                case "Word":
                case "Integer":
                case "Double":
                    //If the data starts with a value, dont proceed to the next token
                    ParseInventory();
                    break;
                default:
                    // Any other first token, such as a quote or block, is reported before any row
                    // is read.
                    ParseException.Throw(
                        new ParseException(TextImporter.UnexpectedItemInFile, currentToken));
                    break;
            }
        }
        /// <summary>
        /// As in the inventory file, a row may start with a numeric classifier value, so Integer
        /// and Double tokens are accepted as the first token too.
        /// </summary>
        public void ParseInitializedInventoryFile()
        {
            Token currentToken = lexer.GetCurrent();
            switch (currentToken.Data.Name)
            {
                case "LF":
                case "CR":
                case "CRLF":
                case "CommentLine":
                    // Steps past the single leading break or comment, so the row loop starts at
                    // whatever token follows it.
                    lexer.GetNextToken(true);

                    ParseInitializedInventory();
                    break;
                case "Word":
                case "Integer":
                case "Double":
                    ParseInitializedInventory();
                    break;
                default:
                    ParseException.Throw(
                        new ParseException(TextImporter.UnexpectedItemInFile, currentToken));
                    break;
            }
        }
        #region Token values accessors
        /// <summary>
        /// The three GetValueFromToken overloads are picked by the type of the out field being
        /// filled, so each row field's declared type decides which tokens it accepts. Each returns
        /// false after reporting a ParseException, and callers stop reading the row on false.
        /// </summary>
        private bool GetValueFromToken(Token CurrentToken, out int Value)
        {
            // An out parameter must be set on every path, so a failed read leaves 0 here.
            Value = 0;
            if (CurrentToken.Data.Name == "Integer")
            {
                // Only Integer tokens pass; a Double token is rejected rather than rounded.
                Value = Convert.ToInt32(CurrentToken.Value);
                return true;
            }
            else
            {
                ParseException.Throw(new ParseException(
                    TextImporter.UnexpectedItemInFile, CurrentToken));
                return false;
            }
        }
        private bool GetValueFromToken(Token CurrentToken, out string Value)
        {
            Value = null;
            // Numeric tokens are accepted as text too, so a string field keeps the token's text
            // unchanged rather than a parsed number.
            if (CurrentToken.Data.Name == "Word"
                || CurrentToken.Data.Name == "Double"
                || CurrentToken.Data.Name == "Integer")
            {
                Value = CurrentToken.Value;
                return true;
            }
            else
            {
                ParseException.Throw(new ParseException(
                    TextImporter.UnexpectedItemInFile, CurrentToken));
                return false;
            }
        }
        private bool GetValueFromToken(Token CurrentToken, out float Value)
        {
            Value = 0.0f;
            // Integer tokens are widened to float, so 3 reads as 3.0; Convert.ToSingle parses with
            // the current culture's number format.
            if (CurrentToken.Data.Name == "Double" ||
                CurrentToken.Data.Name == "Integer")
            {
                Value = Convert.ToSingle(CurrentToken.Value);
                return true;
            }
            else
            {
                ParseException.Throw(new ParseException(
                    TextImporter.UnexpectedItemInFile, CurrentToken));
                return false;
            }
        }
        #endregion
        /// <summary>
        /// Reads one initialized inventory row per loop: NumberOfClassifiers classifier values, six
        /// integer Kyoto flags, a fixed run of fields from SpatialReference through
        /// HWFineRootBiomassCarbon, then a line break or end of file. The read order here is the
        /// column order of the file, so moving a read changes the format.
        /// </summary>
        private void ParseInitializedInventory()
        {
            // Stays false within a row, so a line break inside a row comes back as a token and
            // fails the next field check; only the step after the row end passes true.
            bool ignoreNewLines = false;
            Token currentToken = lexer.GetCurrent();
            // The loop ends only at an EOF token met where a row would start; an EOF inside a row
            // fails that row's next field check instead.
            while (currentToken.Data.Name != "EOF")
            {
                #region Loading logic
                // A new row per line, so its ClassifierValues dictionary starts empty and the Add
                // calls below can't collide.
                InitializedInventory row = new InitializedInventory();

                //use classifier maps to set keys
                int i, j;
                // Each classifier column is checked against the set for its own position, so a
                // value valid only for classifier 2 but placed in column 1 is rejected.
                for (i = 0; i < NumberOfClassifiers; i++)
                {
                    string classifierError = "";
                    switch (currentToken.Data.Name)
                    {
                        case "Word":
                        case "Integer":
                        case "Double":
                            // Numeric tokens count as classifier values too and are compared by
                            // their text against the set.
                            if (ClassifierSets[i].Contains(currentToken.Value))
                            {
                                // The key is the position plus one. Example: with two classifiers
                                // and a row starting SW 5, the dictionary becomes {1: SW, 2: 5}.
                                row.ClassifierValues.Add(i + 1, currentToken.Value);
                                currentToken = lexer.GetNextToken(ignoreNewLines);
                            }
                            else
                            {
                                // An unknown value and a wrong token type both report this same
                                // message, formatted with the expected classifier count.
                                classifierError = string.Format(TextImporter.ClassifierValueNumberError,
                                    NumberOfClassifiers);

                                ParseException.Throw(new ParseException(classifierError, currentToken));
                                return;
                            }
                            break;
                        // Structural tokens, EOF included, can't stand for a classifier, so a row
                        // cut short before its classifiers end lands here.
                        case "BlockContents":
                        case "Quote":
                        case "CommentLine":
                        case "ClassifierStart":
                        case "ClassifierEnd":
                        case "EOF":
                        default:
                            classifierError = string.Format(
                                TextImporter.ClassifierValueNumberError,
                                NumberOfClassifiers);
                            ParseException.Throw(new ParseException(classifierError, currentToken));
                            return;
                    }
                }
                // Exactly six integer Kyoto flags follow the classifiers, stored in file order in
                // KyotoFlags.
                for (j = 0; j < 6; j++)
                {
                    int value = 0;
                    if (GetValueFromToken(currentToken, out value) == false)
                    {
                        return;
                    }
                    else
                    {
                        row.KyotoFlags.Add(value);
                        currentToken = lexer.GetNextToken(ignoreNewLines);
                    }
                }
                // From here each field is read the same way: convert the current token by the
                // field's type, stop the row on failure, otherwise advance one token without
                // skipping line breaks.
                if (GetValueFromToken(currentToken, out row.SpatialReference) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }

                // Age is read directly as a value; this format has no using age class flag or age
                // class lookup, unlike ParseInventory.
                if (GetValueFromToken(currentToken, out row.Age) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                // Area follows Age with no delay or land class column between them, unlike the
                // plain inventory row.
                if (GetValueFromToken(currentToken, out row.Area) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                // CreationDisturbance is checked only by token type; DisturbanceTypeLookup is not
                // consulted in this format.
                if (GetValueFromToken(currentToken, out row.CreationDisturbance) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.YearsSinceLUC) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                // The soil, snag and other pool fields run in this fixed order up to PSoilPoolC,
                // each accepting whatever tokens its field type allows.
                if (GetValueFromToken(currentToken, out row.VFSoilPoolC_AG) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.VFSoilPoolC_BG) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.FSoilPoolC_AG) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.FSoilPoolC_BG) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.MSoilPoolC) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.SSoilPoolC_AG) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.SSoilPoolC_BG) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.StemSnagPoolC_SW) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.BranchSnagPoolC_SW) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.StemSnagPoolC_HW) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.BranchSnagPoolC_HW) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.BlackCPool) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.PSoilPoolC) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                // ManagementTypeID and MaturityTypeID are read by token type only; no lookup
                // checks them.
                if (GetValueFromToken(currentToken, out row.ManagementTypeID) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.MaturityTypeID) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.YearsInState ) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                // Twelve biomass carbon fields follow, six for SW and then six for HW, each group
                // in the order merchantable, foliage, submerchantable, other, coarse root, fine
                // root.
                if (GetValueFromToken(currentToken, out row.SWMerchantableBiomassCarbon ) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.SWFoliageBiomassCarbon ) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.SWSubMerchantableBiomassCarbon ) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.SWOtherBiomassCarbon ) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.SWCoarseRootBiomassCarbon ) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.SWFineRootBiomassCarbon ) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                // The HW group repeats the SW order exactly, so swapping a read here shifts every
                // later column.
                if (GetValueFromToken(currentToken, out row.HWMerchantableBiomassCarbon ) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.HWFoliageBiomassCarbon ) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.HWSubMerchantableBiomassCarbon ) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.HWOtherBiomassCarbon ) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.HWCoarseRootBiomassCarbon ) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                if (GetValueFromToken(currentToken, out row.HWFineRootBiomassCarbon ) == false)
                {
                    return;
                }
                else
                {
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                //end of carbon information
                if (currentToken.Data.Name != "CR" && currentToken.Data.Name != "LF" &&
                    currentToken.Data.Name != "CRLF" && currentToken.Data.Name != "EOF")
                {
                    // Any extra token after the last carbon field on the same line fails the row
                    // here, so a row can't carry trailing columns.
                    ParseException.Throw(new ParseException(
                        TextImporter.UnexpectedItemInFile, currentToken));
                    return;
                }
                // Moves past the row's line ending with the flag set to true, unlike every read
                // inside the row, before the next row's first classifier is examined.
                currentToken = lexer.GetNextToken(true);
                #endregion
                // Added only after the line ending is checked, so a row that fails anywhere never
                // reaches the list.
                this.InitializedInventory.Add(row);
            }
        }

        /// <summary>
        /// Reads one plain inventory row per loop: classifiers, the using age class flag, an age or
        /// age class, area, delay, land class, historic and most recent disturbance, then an
        /// optional spatial reference before the line ending.
        /// </summary>
        private void ParseInventory()
        {
            bool ignoreNewLines = false;
            Token currentToken = lexer.GetCurrent();
            while (currentToken.Data.Name != "EOF")
            {
                Inventory inventoryRow = new Inventory();

                int i;
                // Same classifier rule as the initialized format: one value per position, checked
                // against that position's set and stored under position plus one.
                for (i = 0; i < NumberOfClassifiers; i++)
                {
                    string classifierError = "";
                    switch (currentToken.Data.Name)
                    {
                        case "Word":
                        case "Integer":
                        case "Double":

                            if (ClassifierSets[i].Contains(currentToken.Value))
                            {
                                inventoryRow.ClassifierValues.Add(i + 1, currentToken.Value);
                                currentToken = lexer.GetNextToken(ignoreNewLines);
                            }
                            else
                            {
                                classifierError = string.Format(TextImporter.ClassifierValueNumberError,
                                    NumberOfClassifiers);

                                ParseException.Throw(new ParseException(classifierError, currentToken));
                                return;
                            }
                            break;
                        case "BlockContents":
                        case "Quote":
                        case "CommentLine":
                        case "ClassifierStart":
                        case "ClassifierEnd":
                        default:

                            classifierError = string.Format(
                                TextImporter.ClassifierValueNumberError,
                                NumberOfClassifiers);
                            ParseException.Throw(new ParseException(classifierError, currentToken));
                            return;
                    }
                }
                // Example: True or TRUE reads as true through TryParse, 0 reads as false, and 1 or
                // 7 reads as true through the Integer branch; any other word, or a Double such as
                // 1.0, is rejected.
                bool boolResult = false;
                //using age class must be a boolean value
                if (bool.TryParse(currentToken.Value.ToLower(), out boolResult) == true)
                {
                    inventoryRow.UsingAgeClass = boolResult;
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                else if (currentToken.Data.Name == "Integer")
                {
                    int intResult = Convert.ToInt32(currentToken.Value);
                    if (intResult == 0)
                    {
                        inventoryRow.UsingAgeClass = false;
                        currentToken = lexer.GetNextToken(ignoreNewLines);
                    }
                    else
                    {
                        inventoryRow.UsingAgeClass = true;
                        currentToken = lexer.GetNextToken(ignoreNewLines);
                    }
                }
                else
                {
                    ParseException.Throw(new ParseException(TextImporter.InvalidBooleanUsingAgeClassToken,
                        currentToken));
                    return;
                }

                // The flag decides what the next column holds: an age class name when true, a
                // plain integer age when false.
                if (inventoryRow.UsingAgeClass == true)
                {
                    // The token must be a Word and a key of AgeClassLookup; a token lexed as
                    // Integer fails here even if its text is a key.
                    if (currentToken.Data.Name == "Word"
                        && AgeClassLookup.ContainsKey(currentToken.Value))
                    {
                        AgeClass ageClass = AgeClassLookup[currentToken.Value];
                        // Age becomes the class's start year, so naming a class with StartYear 21
                        // gives Age 21, and the class itself is kept in ageClass.
                        inventoryRow.Age = ageClass.StartYear;
                        inventoryRow.ageClass = ageClass;
                        currentToken = lexer.GetNextToken(ignoreNewLines);
                    }
                    else
                    {
                        string TheError = string.Format(
                            TextImporter.InvalidAgeClassIdentifier, currentToken.Value);
                        ParseException.Throw(
                            new ParseException(TheError, currentToken));
                        return;
                    }
                }
                else
                {
                    if (currentToken.Data.Name == "Integer")
                    {
                        // Without age classes, Age is the integer as written, with no lookup.
                        inventoryRow.Age = Convert.ToInt32(currentToken.Value);
                        currentToken = lexer.GetNextToken(ignoreNewLines);
                    }
                    else
                    {
                        string TheError = string.Format(
                            TextImporter.InvalidAgeToken, currentToken.Value);
                        ParseException.Throw(
                            new ParseException(TheError, currentToken));
                        return;
                    }
                }

                if (currentToken.Data.Name == "Integer" || currentToken.Data.Name == "Double")
                {
                    // Area accepts Integer or Double tokens, so 10 and 10.5 both read, and it is
                    // stored as a double.
                    inventoryRow.Area = Convert.ToDouble(currentToken.Value);
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                else
                {
                    string TheError = string.Format(
                        TextImporter.InvalidAreaToken, currentToken.Value);
                    ParseException.Throw(
                        new ParseException(TheError, currentToken));
                    return;
                }
                //delay== age after historic DM occurred
                if (currentToken.Data.Name == "Integer")
                {
                    // Delay must be an Integer token; a decimal value fails the row.
                    inventoryRow.Delay = Convert.ToInt32(currentToken.Value);
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                else
                {
                    string TheError = string.Format(
                        TextImporter.InvalidDelayToken, currentToken.Value);
                    ParseException.Throw(
                        new ParseException(TheError, currentToken));
                    return;
                }

                if (currentToken.Data.Name == "Integer")
                {
                    // The land class is taken as any integer; no range is checked here.
                    inventoryRow.UNFCCCLandClass = Convert.ToInt32(currentToken.Value);
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                else
                {
                    string TheError = string.Format(
                        TextImporter.InvalidUNFCCCLandClassToken, currentToken.Value);
                    ParseException.Throw(
                        new ParseException(TheError, currentToken));
                    return;
                }

                // Both disturbance columns are required and must be Word tokens found in
                // DisturbanceTypeLookup.
                if (currentToken.Data.Name == "Word"
                    && this.DisturbanceTypeLookup.Contains(currentToken.Value))
                {
                    inventoryRow.HistoricDisturbance = currentToken.Value;
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                else
                {
                    string TheError = string.Format(
                        TextImporter.InvalidDisturbanceTypeToken, currentToken.Value);
                    ParseException.Throw(
                        new ParseException(TheError, currentToken));
                    return;
                }

                if (currentToken.Data.Name == "Word"
                    && this.DisturbanceTypeLookup.Contains(currentToken.Value))
                {
                    // The same lookup serves both columns, so one name may appear as both the
                    // historic and the most recent disturbance.
                    inventoryRow.MostRecentDisturbance = currentToken.Value;
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                }
                else
                {
                    string TheError = string.Format(
                        TextImporter.InvalidDisturbanceTypeToken, currentToken.Value);
                    ParseException.Throw(
                        new ParseException(TheError, currentToken));
                    return;
                }
                // A row ending straight after the most recent disturbance, at a line break or the
                // end of the file, is added with the default SpatialReference.
                if (currentToken.Data.Name == "CR" || currentToken.Data.Name == "EOF" ||
                    currentToken.Data.Name == "LF" || currentToken.Data.Name == "CRLF")
                {
                    currentToken = lexer.GetNextToken(true);
                    // The row's end was already confirmed, so it is added after stepping past its
                    // line ending.
                    this.Inventories.Add(inventoryRow);
                }
                else if (currentToken.Data.Name == "Integer")
                {
                    // An Integer after the disturbances is the optional SpatialReference; any
                    // other non-ending token is an error below.
                    inventoryRow.SpatialReference = Convert.ToInt32(currentToken.Value);
                    currentToken = lexer.GetNextToken(ignoreNewLines);
                    // A row followed by anything other than a line break or the end of the file is
                    // not added. The loop then starts the next row at that token.
                    if (currentToken.Data.Name ==
                        "CR" || currentToken.Data.Name == "EOF" ||
                        currentToken.Data.Name ==
                        "LF" || currentToken.Data.Name == "CRLF")
                    {
                        this.Inventories.Add(inventoryRow);
                        currentToken = lexer.GetNextToken(true);
                    }
                }
                else
                {
                    // Unlike the other field errors, this message is built from a literal rather
                    // than a TextImporter string.
                    string TheError = string.Format(
                        "Invalid spatial reference token {0}", currentToken.Value);
                    ParseException.Throw(
                        new ParseException(TheError, currentToken));
                    return;
                }

            }
        }
    }
}
