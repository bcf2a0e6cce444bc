using System;
using System.Collections.Generic;
using System.IO;
using CBMSIT.TextImport;
using CBMSIT.UserData;

namespace CBMSIT.TextImport
{
    /// <summary>
    /// Reads rows made of NumberOfClassifiers classifier values, then one species value, then
    /// NumberOfAgeClasses yield numbers. A file is parsed into the Yields list.
    /// </summary>
    public class YieldParser : IDisposable
    {

        //one statement for each classifier's values
        private int NumberOfClassifiers;

        /// <summary>
        /// The number of age classes. 
        /// The corresponding number of values in each row of the yield file
        /// </summary>
        private int NumberOfAgeClasses;
        /// <summary>
        /// lookup by a classifier number (a number from 1-number of classifiers) to an enumerable set of the possible values of each classifier
        /// </summary>
        private HashSet<string>[] ClassifierSets;
        private Lexer lexer;

        /// <summary>
        /// Parsed set of CBMSIT.UserData.Yield objects
        /// </summary>
        public List<Yield> Yields = new List<Yield>();

       

        public YieldParser(string Path, int NumberOfClassifiers, int NumberOfAgeClasses, HashSet<string>[] ClassifierSets)
        {
            this.NumberOfAgeClasses = NumberOfAgeClasses;
            this.NumberOfClassifiers = NumberOfClassifiers;
            this.ClassifierSets = ClassifierSets;
            // The file stream is opened here and is held by the lexer until Dispose.
            lexer = new Lexer(new ReadAheadStream(File.OpenRead(Path)));
        }

        /// <summary>
        /// Closes the file, which the lexer otherwise holds open until it reads the end.
        /// </summary>
        public void Dispose()
        {
            lexer.Dispose();
        }

        /// <summary>
        /// parses the  stream in the lexer, populating the Yields collection
        /// </summary>
        public void ParseYieldFile()
        {
            //the first head of the tree is the yield grammar
            Token tok = lexer.GetCurrent();

            // Token kinds not listed, including EOF, fall through without doing anything, so an
            // empty file leaves Yields empty.
            switch (tok.Data.Name)
            {
                case SpreadsheetLexerData.CLASSIFIER_START_TOKEN_NAME:
                case SpreadsheetLexerData.CLASSIFIER_END_TOKEN_NAME:
                case SpreadsheetLexerData.BLOCK_CONTENTS_TOKEN_NAME:
                case SpreadsheetLexerData.QUOTE_TOKEN_NAME:
                case SpreadsheetLexerData.SEMICOLON_TOKEN_NAME:
                    ParseException.Throw(new ParseException(TextImporter.UnexpectedItemInFile, tok));
                    break;
                //skip over preceeding blank lines
                case SpreadsheetLexerData.LF_TOKEN_NAME:
                case SpreadsheetLexerData.CR_TOKEN_NAME:
                case SpreadsheetLexerData.CRLF_TOKEN_NAME:
                case SpreadsheetLexerData.COMMENT_LINE_TOKEN_NAME:
                    // GetNextToken passes over every leading blank or comment line.
                    lexer.GetNextToken();
                    ParseYields();
                    break;
                //go straight into parsing Yields
                case SpreadsheetLexerData.WORD_TOKEN_NAME:
                case SpreadsheetLexerData.INTEGER_TOKEN_NAME:
                case SpreadsheetLexerData.DOUBLE_TOKEN_NAME:
                    ParseYields();
                    break;
            }
        }

        private void ParseYields()
        {
            Token tok = lexer.GetCurrent();

            // There is no end-of-line handling between rows. Each row's last value must be
            // followed directly by the next row's first classifier, or by EOF.
            while (tok.Data.Name != SpreadsheetLexerData.EOF_TOKEN_NAME)
            {
                Yield yield = new Yield();

                for (int classifier = 0; classifier < NumberOfClassifiers; classifier++)
                {
                    string Errors;
                    // Any token kind not listed here, such as EOF, leaves tok unchanged. The loop
                    // then tries the same token for the next classifier.
                    switch (tok.Data.Name)
                    {
                        case SpreadsheetLexerData.BLOCK_CONTENTS_TOKEN_NAME:
                        case SpreadsheetLexerData.QUOTE_TOKEN_NAME:
                        case SpreadsheetLexerData.LF_TOKEN_NAME:
                        case SpreadsheetLexerData.CR_TOKEN_NAME:
                        case SpreadsheetLexerData.CRLF_TOKEN_NAME:
                        case SpreadsheetLexerData.COMMENT_LINE_TOKEN_NAME:
                        case SpreadsheetLexerData.CLASSIFIER_START_TOKEN_NAME:
                        case SpreadsheetLexerData.CLASSIFIER_END_TOKEN_NAME:
                        case SpreadsheetLexerData.SEMICOLON_TOKEN_NAME:
                            Errors = string.Format(TextImporter.ClassifierValueNumberError, NumberOfClassifiers);
                            ParseException.Throw(new ParseException(Errors, tok));
                            return;
                        case SpreadsheetLexerData.WORD_TOKEN_NAME:
                        case SpreadsheetLexerData.INTEGER_TOKEN_NAME:
                        case SpreadsheetLexerData.DOUBLE_TOKEN_NAME:

                            if (tok.Value == SpreadsheetLexerData.WILDCARD_CLASSIFIER_VALUE) //wildcard
                            {
                                // The wildcard is accepted for any classifier without checking it
                                // against that classifier's set.
                                yield.Classifiers.Add(classifier + 1, tok.Value);
                                tok = lexer.GetNextToken();
                            }
                            else if (ClassifierSets[classifier].Contains(tok.Value))
                            {
                                yield.Classifiers.Add(classifier + 1, tok.Value);
                                tok = lexer.GetNextToken();
                            }
                            else
                            {
                                Errors = string.Format(TextImporter.ClassifierValueNumberError, NumberOfClassifiers);
                                ParseException.Throw(new ParseException(Errors, tok));
                                return;
                            }
                            break;
                    }
                }

                //the last classifier will have a Yield on the .XLS file
                if (tok.Data.Name == SpreadsheetLexerData.WORD_TOKEN_NAME
                   || tok.Data.Name == SpreadsheetLexerData.DOUBLE_TOKEN_NAME
                   || tok.Data.Name == SpreadsheetLexerData.INTEGER_TOKEN_NAME)
                {
                    //assume the 1+classifier'th value is the yield
                    yield.SpeciesClassifier = tok.Value;
                    tok = lexer.GetNextToken();
                }
                else
                {
                    // A WORD is accepted as the species value, but yield values must be numeric.
                    ParseException.Throw(new ParseException(TextImporter.InvalidClassifierValue, tok));
                    return;
                }

                for (int value = 0; value < NumberOfAgeClasses; value++)
                {
                    if (tok.Data.Name == SpreadsheetLexerData.INTEGER_TOKEN_NAME || tok.Data.Name == SpreadsheetLexerData.DOUBLE_TOKEN_NAME)
                    {
                        yield.YieldCurve.Add(Convert.ToDouble(tok.Value));
                        tok = lexer.GetNextToken();
                    }
                    else
                    {
                        string Errors = string.Format(TextImporter.YieldValueNumberError, NumberOfAgeClasses);
                        ParseException.Throw(new ParseException(Errors, tok));
                        return;
                    }
                }
                // A row is added only once all of its yield values have parsed, since any earlier
                // error ends the parse.
                Yields.Add(yield);
            }
        }
    }
}
