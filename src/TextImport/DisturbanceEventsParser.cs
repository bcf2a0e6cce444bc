/*
 * Reads a whitespace-separated disturbance events text file through the Lexer and turns each
 * record into a DisturbanceEvent in the public DisturbanceEvents list. The constructor opens the
 * file and takes the lookups that fields are checked against: one set of allowed values per
 * classifier, age classes by name, and disturbance type names. Callers run
 * ParseDisturbanceEventsFile, read the list and then call Dispose. Errors go through
 * ParseException.Throw, which records them in a shared pool instead of throwing. Parsing therefore
 * stops at the first bad token by returning, and events completed before it stay in the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CBMSIT.UserData;

namespace CBMSIT.TextImport
{
    public class DisturbanceEventsParser : IDisposable
    {
        Lexer lexer;
        int NumberOfClassifiers;
        Dictionary<string, AgeClass> AgeClassLookup;
        HashSet<string> DisturbanceTypeLookup;
        public List<DisturbanceEvent> DisturbanceEvents = new List<DisturbanceEvent>();
        /// <summary>
        /// Indexed from 0 in classifier column order. Its length must be at least
        /// NumberOfClassifiers, or the classifier loop fails with an index error.
        /// </summary>
        HashSet<string>[] ClassifierSets;

        public DisturbanceEventsParser(string Path, int NumberOfClassifiers,
            HashSet<string>[] ClassifierSets,
            Dictionary<string, AgeClass> AgeClassLookup,
            HashSet<string> DisturbanceTypeLookup)
        {
            this.AgeClassLookup = AgeClassLookup;
            this.DisturbanceTypeLookup = DisturbanceTypeLookup;
            this.ClassifierSets = ClassifierSets;
            this.NumberOfClassifiers = NumberOfClassifiers;
            lexer = new Lexer(new ReadAheadStream(File.OpenRead(Path)));
        }

        /// <summary>
        /// Closes the file, which the lexer otherwise holds open until it reads the end.
        /// </summary>
        public void Dispose()
        {
            lexer.Dispose();
        }

        public void ParseDisturbanceEventsFile()
        {
            // Leading line breaks and comment lines are passed over with one GetNextToken(true)
            // call, and ParseDisturbanceEvents then reads the lexer's current token again. A first
            // token of EOF, or of any kind not listed, falls through to the error below, so an
            // empty file records UnexpectedItemInFile.
            Token t = lexer.GetCurrent();
            switch (t.Data.Name)
            {
                case "LF":
                case "CR":
                case "CRLF":
                case "CommentLine":
                    lexer.GetNextToken(true);
                    ParseDisturbanceEvents();
                    return;
                case "Word":
                case "Integer":
                case "Double":
                    ParseDisturbanceEvents();
                    return;
            }
            ParseException.Throw(
                new ParseException(TextImporter.UnexpectedItemInFile, t));
        }

        public void ParseDisturbanceEvents()
        {
            // Stays false for every field inside a record, so a record split across lines fails at
            // the first field that meets a line break token instead of its expected type. Only the
            // step after the last field passes true.
            bool ignoreNewLines = false;
            Token t = lexer.GetCurrent();
                    //continue parsing till EOF
            while (t.Data.Name != "EOF")
            {
                // Field order in one record: one value per classifier, the age class flag, four
                // ages, 21 eligibility numbers, efficiency, sort type, target type, target sum,
                // disturbance type, year and an optional spatial reference.
                DisturbanceEvent de = new DisturbanceEvent();
             
                //parse through all the classifier value matches
                for (int i = 0; i < NumberOfClassifiers; i++)
                {

                    //the clf value match can be any of these 
                    if (t.Data.Name == "Word" || t.Data.Name == "Integer" || t.Data.Name == "Double")
                    {
                        //must either be a valid string mapping eg "FOO" or BAR or a '?'
                        if (ClassifierSets[i].Contains(t.Value) || t.Value == "?")
                        {
                            // Values are keyed by 1-based classifier position, so
                            // ClassifierSets[0] checks the value stored under key 1. "?" is
                            // accepted for any classifier, whatever its set holds.
                            de.ClassifierValues.Add(i + 1, t.Value);
                            t = lexer.GetNextToken(ignoreNewLines);
                        }
                        else
                        {
                            string msg = string.Format(
                                TextImporter.UndefinedClassifierValue, t.Value);
                            ParseException.Throw(new ParseException(msg, t));
                            return;
                        }
                    }
                    else
                    {
                        ParseException.Throw(new ParseException(
                            TextImporter.InvalidClassifierValue, t));
                        return;
                    }
                }

                //eval using age class option
                bool b = false;
                // bool.TryParse accepts true or false in any letter case, so TRUE works. Otherwise
                // an Integer token is read, with 0 meaning false and any other value true; for
                // example 0 gives false and 2 gives true. A token 1 is not a bool word and takes
                // the Integer path.
                if (bool.TryParse(t.Value, out b))
                {
                    de.UsingAgeClass = b;
                    t = lexer.GetNextToken(ignoreNewLines);
                }
                else if (t.Data.Name == "Integer")
                {
                    int x = System.Convert.ToInt32(t.Value);
                    if (x == 0)
                    {
                        de.UsingAgeClass = false;
                        t = lexer.GetNextToken(ignoreNewLines);
                    }
                    else
                    {
                        de.UsingAgeClass = true;
                        t = lexer.GetNextToken(ignoreNewLines);
                    }
                }
                else
                {
                    ParseException.Throw(new ParseException(
                        TextImporter.InvalidBooleanUsingAgeClassToken, t));
                    return;
                }

                // With the flag set, each of the four fields must be an age class name and is
                // stored as that class's StartYear; without it, the four fields are plain integer
                // ages.
                if (de.UsingAgeClass)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        //lime type == getting age class by name
                        if (t.Data.Name == "Word" && AgeClassLookup.ContainsKey(t.Value))
                        {
                            AgeClass ac = AgeClassLookup[t.Value];
                            de.AgeClasses[i] = ac.StartYear;
                            t = lexer.GetNextToken(ignoreNewLines);
                        }
                        else
                        {
                            string msg = string.Format(
                                TextImporter.InvalidAgeClassIdentifier, t.Value);
                            ParseException.Throw(new ParseException(msg, t));
                            return;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < 4; i++)
                    {
                        //lime type == getting age class by value
                        if (t.Data.Name == "Integer")
                        {
                            de.AgeClasses[i] = System.Convert.ToInt32(t.Value);
                            t = lexer.GetNextToken(ignoreNewLines);
                        }
                        else
                        {
                            string msg = string.Format(
                                TextImporter.InvalidAgeToken, t.Value);
                            ParseException.Throw(new ParseException(msg, t));
                            return;
                        }
                    }
                }
            
                //max eligs must match number of elig fields
                for (int i = 0; i < 21; i++)
                {
                    //a valid type. int or double
                    if (t.Data.Name == "Integer" || t.Data.Name == "Double")
                    {
                        // Exactly 21 numbers fill slots 0 to 20, each read as double, so an
                        // Integer token 5 is stored as 5.0.
                        de.EligibilityParameters[i] = System.Convert.ToDouble(t.Value);
                        t = lexer.GetNextToken(ignoreNewLines);
                    }
                    else
                    {
                        string msg = string.Format(
                            TextImporter.InvalidEligibilityToken, t.Value);
                        ParseException.Throw(new ParseException(msg, t));
                        return;
                    }
                }

                if (t.Data.Name == "Integer" || t.Data.Name == "Double")
                {
                    de.Efficiency = System.Convert.ToDouble(t.Value);
                    t = lexer.GetNextToken(ignoreNewLines);
                }
                else
                {
                    string msg = string.Format(
                        TextImporter.InvalidEfficiencyToken, t.Value);
                    ParseException.Throw(new ParseException(msg, t));
                    return;
                }

                if (t.Data.Name == "Integer")
                {
                    // The integer is cast directly to SortType, so the stored value is whatever
                    // number the file holds.
                    de.Sort = (SortType)System.Convert.ToInt32(t.Value);
                    t = lexer.GetNextToken(ignoreNewLines);
                }
                else
                {
                    string msg = string.Format(
                        TextImporter.InvalidSortTypeToken, t.Value);
                    ParseException.Throw(new ParseException(msg, t));
                    return;
                }

                if (t.Data.Name == "Word")
                {
                    // Only the exact upper-case letters A, P and M are accepted; a lowercase a
                    // goes to the default error.
                    switch (t.Value)
                    {
                        case "A":
                            de.target = TargetType.Area;
                            break;
                        case "P":
                            de.target = TargetType.Proportion;
                            break;
                        case "M":
                            de.target = TargetType.Merchantable;
                            break;
                        default:
                            string msg = string.Format(
                        TextImporter.InvalidTargetTypeToken, t.Value);
                            ParseException.Throw(new ParseException(msg, t));
                            return;
                    }
                    t = lexer.GetNextToken(ignoreNewLines);
                }
                else
                {
                    string msg = string.Format(
                        TextImporter.InvalidTargetTypeToken, t.Value);
                    ParseException.Throw(new ParseException(msg, t));
                    return;
                }

                if (t.Data.Name == "Integer" || t.Data.Name == "Double")
                {
                    de.TargetSum = System.Convert.ToDouble(t.Value);
                    t = lexer.GetNextToken(ignoreNewLines);
                }
                else
                {
                    string msg = string.Format(
                        TextImporter.InvalidTargetSumToken, t.Value);
                    ParseException.Throw(new ParseException(msg, t));
                    return;
                }

                //distry type
                if (t.Data.Name == "Word" && DisturbanceTypeLookup.Contains(t.Value))
                {
                    // Reaching here needs a Word token found in DisturbanceTypeLookup, so a type
                    // written as a number is rejected even if the set contains that text.
                    de.DisturbanceType = t.Value;
                    t = lexer.GetNextToken(ignoreNewLines);
                }
                else
                {
                    string msg = string.Format(
                        TextImporter.InvalidDisturbanceTypeToken, t.Value);
                    ParseException.Throw(new ParseException(msg, t));
                    return;
                }

                //distrubance year
                if (t.Data.Name == "Integer")
                {
                    de.DisturbanceYear = System.Convert.ToInt32(t.Value);
                    t = lexer.GetNextToken(ignoreNewLines);
                }
                else
                {
                    string msg = string.Format(
                        TextImporter.InvalidYearToken, t.Value);
                    ParseException.Throw(new ParseException(msg, t));
                    return;
                }

                // After the year, a line break ends the record. An Integer is taken as the spatial
                // reference, and the token after it is fetched with line breaks skipped. Any other
                // token is not consumed, so the loop reads it as the first classifier value of the
                // next event. EOF ends the loop after this event is added.
                if (t.Data.Name == "CR" || t.Data.Name == "LF" || t.Data.Name == "CRLF")
                {
                    //ignore line returns
                    t = lexer.GetNextToken(true);
                }//parse the optional spatial reference
                else if (t.Data.Name == "Integer")
                {
                    de.SpatialReference = System.Convert.ToInt32(t.Value);
                    t = lexer.GetNextToken(true);
                }

                DisturbanceEvents.Add(de);
            }
        }
    }
}
