/*
 * Reads a transition rules text file with the Lexer and builds one TransitionRule per record into
 * the public Transitions list. A record holds source classifier values, an age class flag, four
 * ages, a disturbance type and target classifier values. It continues with the regeneration delay,
 * reset age, percent and an optional spatial reference, each checked against the lookups given to
 * the constructor. Callers run ParseTransitionRuleFile, read Transitions and then call Dispose.
 * Errors are recorded through ParseException.Throw, and parsing returns at the first one, keeping
 * the rules completed before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CBMSIT.UserData;
namespace CBMSIT.TextImport
{
    public class TransitionRuleParser : IDisposable
    {
        Lexer lexer;
        int NumberOfClassifiers;
        public List<TransitionRule> Transitions = new List<TransitionRule>();
        HashSet<string>[] ClassifierSets;
        Dictionary<string, AgeClass> AgeClassLookup;
        HashSet<string> DisturbanceTypeLookup;

        public TransitionRuleParser(string Path, int NumberOfClassifiers,
            HashSet<string>[] ClassifierSets,
            Dictionary<string, AgeClass> AgeClassLookup,
            HashSet<string> DisturbanceTypeLookup)
        {
            this.NumberOfClassifiers = NumberOfClassifiers;
            this.ClassifierSets = ClassifierSets;
            this.AgeClassLookup = AgeClassLookup;
            this.DisturbanceTypeLookup = DisturbanceTypeLookup;
            lexer = new Lexer(new ReadAheadStream(File.OpenRead(Path)));
        }

        /// <summary>
        /// Closes the file, which the lexer otherwise holds open until it reads the end.
        /// </summary>
        public void Dispose()
        {
            lexer.Dispose();
        }

        public void ParseTransitionRuleFile()
        {
            // Leading line breaks or comment lines are skipped once before parsing. A file whose
            // first token is EOF returns with no rules and no error.
            Token t = lexer.GetCurrent();
            switch (t.Data.Name)
            {
                case "LF":
                case "CR":
                case "CRLF":
                case "CommentLine":
                    lexer.GetNextToken(true);
                    ParseTransitionRules();
                    return;
                case "Word":
                case "Integer":
                case "Double":
                    ParseTransitionRules();
                    return;
                case "EOF":
                    return;
            }
            ParseException.Throw(
                new ParseException(TextImporter.UnexpectedItemInFile, t));
        }

        void ParseTransitionRules()
        {
            // Stays false for every field inside a rule, so a line break mid-rule fails the next
            // field check. Only the step after the last field skips line breaks.
            bool ignoreNewLines = false;
            Token t = lexer.GetCurrent();
            while (t.Data.Name != "EOF")
            {
                // Example with one classifier: A FALSE 0 0 100 100 fire B 0 0 100 gives source A,
                // ages 0, 0, 100 and 100, disturbance fire, target B, delay 0, reset age 0 and
                // percent 100. This holds provided A and B are in the classifier set and fire is a
                // known disturbance type.
                TransitionRule tr = new TransitionRule();

                //parse through all the classifier value matches
                for (int i = 0; i < NumberOfClassifiers; i++)
                {
                    // The continue statements restart the for loop for the next classifier and
                    // jump over the error after the switch. A token of any other kind, such as a
                    // line break, leaves the switch and reaches that error.
                    switch (t.Data.Name)
                    {
                        case "Word":
                        case "Integer":
                        case "Double":

                            // "?" is checked before the set, so it is accepted for any classifier.
                            // Values are keyed by 1-based position, so ClassifierSets[0] checks
                            // the value stored under key 1.
                            if (t.Value == "?")
                            {
                                tr.SourceClassifierValues.Add(i + 1, t.Value);
                                t = lexer.GetNextToken(ignoreNewLines);
                                continue;
                            }
                            else if (ClassifierSets[i].Contains(t.Value))
                            {
                                tr.SourceClassifierValues.Add(i + 1, t.Value);
                                t = lexer.GetNextToken(ignoreNewLines);
                                continue;
                            }
                            else
                            {
                                ParseException.Throw(new ParseException(
                                TextImporter.InvalidClassifierValue, t));
                                return;
                            }
                    }
                    ParseException.Throw(new ParseException(
                        TextImporter.InvalidClassifierValue, t));
                    return;
                }

                //eval using age class option
                bool b = false;
                // Same flag rules as for disturbance events: true or false in any letter case, or
                // an Integer where 0 is false and any other value true.
                if (bool.TryParse(t.Value, out b))
                {
                    tr.UsingAgeClass = b;
                    t = lexer.GetNextToken(ignoreNewLines);
                }
                else if (t.Data.Name == "Integer")
                {
                    int x = System.Convert.ToInt32(t.Value);
                    if (x == 0)
                    {
                        tr.UsingAgeClass = false;
                        t = lexer.GetNextToken(ignoreNewLines);
                    }
                    else
                    {
                        tr.UsingAgeClass = true;
                        t = lexer.GetNextToken(ignoreNewLines);
                    }
                }
                else
                {
                    ParseException.Throw(new ParseException(
                        TextImporter.InvalidBooleanUsingAgeClassToken, t));
                    return;
                }

                //eval age class
                if (tr.UsingAgeClass)
                {
                    // With the flag set, the four age fields are age class names stored as each
                    // class's EndYear, where the disturbance events parser stores StartYear;
                    // without the flag they are integer ages.
                    for (int i = 0; i < 4; i++)
                    {
                        //lime type == getting age class by name
                        if (t.Data.Name == "Word" && AgeClassLookup.ContainsKey(t.Value))
                        {
                            AgeClass ac = AgeClassLookup[t.Value];
                            tr.AgeClasses[i] = ac.EndYear;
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
                        if (t.Data.Name == "Integer")
                        {
                            tr.AgeClasses[i] = System.Convert.ToInt32(t.Value);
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


                //eval disturbance type
                if (t.Data.Name == "Word" && DisturbanceTypeLookup.Contains(t.Value))
                {
                    tr.DisturbanceType = t.Value;
                    t = lexer.GetNextToken(ignoreNewLines);
                }
                else
                {
                    string msg = string.Format(
                        TextImporter.InvalidDisturbanceTypeToken, t.Value);
                    ParseException.Throw(new ParseException(msg, t));
                    return;
                }

                //parse through all the target classifier value matches
                for (int i = 0; i < NumberOfClassifiers; i++)
                {
                    // Target values are checked against the same classifier sets as source values,
                    // again accepting "?". A Word, Integer or Double not in the set records
                    // UndefinedClassifierValue, and any other token kind records
                    // InvalidClassifierValue.
                    switch (t.Data.Name)
                    {
                        //these are all the valid tokens for the classifier value.
                        case "Word":
                        case "Integer":
                        case "Double":

                            if (ClassifierSets[i].Contains(t.Value) || t.Value == "?")
                            {
                                tr.TargetClassifierValues.Add(i + 1, t.Value);
                                t = lexer.GetNextToken(ignoreNewLines);
                                continue;
                            }
                            else
                            {
                                string msg = string.Format(
                                    TextImporter.UndefinedClassifierValue, t.Value);
                                ParseException.Throw(new ParseException(msg, t));
                                return;
                            }
                    }
                    ParseException.Throw(new ParseException(
                        TextImporter.InvalidClassifierValue, t));
                    return;
                }


                //this is a valid case - the spu -       eg : 1    TRUE   1 2  3   4    1   0    2    100 

                if (t.Data.Name == "Integer" || t.Data.Name == "Double")
                {
                    // Regeneration delay, reset age and percent are each read as double from an
                    // Integer or Double token, so 100 and 100.0 both give 100.
                    tr.RegenDelay = System.Convert.ToDouble(t.Value);
                    t = lexer.GetNextToken(ignoreNewLines);
                }
                else
                {
                    string msg = string.Format(
                        TextImporter.InvalidRegenDelayToken, t.Value);
                    ParseException.Throw(new ParseException(msg, t));
                    return;
                }

                if (t.Data.Name == "Integer" || t.Data.Name == "Double")
                {
                    tr.ResetAge = System.Convert.ToDouble(t.Value);
                    t = lexer.GetNextToken(ignoreNewLines);
                }
                else
                {
                    string msg = string.Format(
                        TextImporter.InvalidResetAgeToken, t.Value);
                    ParseException.Throw(new ParseException(msg, t));
                    return;
                }

                if (t.Data.Name == "Integer" || t.Data.Name == "Double")
                {
                    tr.Percent = System.Convert.ToDouble(t.Value);
                    t = lexer.GetNextToken(ignoreNewLines);
                }
                else
                {
                    string msg = string.Format(
                        TextImporter.InvalidPercentToken, t.Value);
                    ParseException.Throw(new ParseException(msg, t));
                    return;
                }


                // A line end finishes the rule. A trailing integer is read as the spatial
                // reference, and the line end after it is passed over.
                if (t.Data.Name == "CR" || t.Data.Name == "LF" || t.Data.Name == "CRLF")
                {
                    //ignore line returns
                    t = lexer.GetNextToken(true);
                }//parse the optional spatial reference
                else if (t.Data.Name == "Integer")
                {
                    // The spatial reference is stored only when given. A token after the percent
                    // that is neither a line break nor an Integer is left unread and starts the
                    // next rule.
                    tr.SpatialReference = System.Convert.ToInt32(t.Value);
                    t = lexer.GetNextToken(true);
                }
                // The rule is added however the record ended; EOF right after the percent ends the
                // loop after this add.
                Transitions.Add(tr);
            }
        }
    }
}
