using System;
using System.Collections.Generic;
using System.IO;
using CBMSIT.TextImport;
using CBMSIT.UserData;

namespace WoodStockImportTool.CBM
{
    /// <summary>
    /// Parses the classifier file: "_CLASSIFIER name" starts a classifier, each following line
    /// "value "description"" adds a value, and "_AGGREGATE name value value ..." adds an
    /// aggregate of values that the classifier already holds. Classifiers are numbered in file
    /// order, Index from 0 and ID from 1, since the other files key values by column 1..N.
    /// </summary>
    public class ClassifierParser : IDisposable
    {
        public const string AGGREGATE_WORD = "_AGGREGATE";

        public List<Classifier> Classifiers = new List<Classifier>();
        private Lexer lexer;

        public ClassifierParser(string Path)
        {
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
        /// Errors go to ParseException.ErrorPool; parsing stops at the first one.
        /// </summary>
        public void ParseClassifierFile()
        {
            Classifier classifier = null;
            Token tok = lexer.GetCurrent();
            if (Lexer.IsLineBreakOrComment(tok))
            {
                tok = lexer.GetNextToken(true);
            }
            while (tok.Data.Name != SpreadsheetLexerData.EOF_TOKEN_NAME)
            {
                if (tok.Data.Name == SpreadsheetLexerData.CLASSIFIER_START_TOKEN_NAME)
                {
                    List<string> name = ReadToLineEnd();
                    if (name.Count == 0)
                    {
                        ParseException.Throw(new ParseException(TextImporter.UnexpectedItemInFile, lexer.GetCurrent()));
                        return;
                    }
                    classifier = new Classifier(Classifiers.Count, Classifiers.Count + 1, string.Join(" ", name.ToArray()));
                    Classifiers.Add(classifier);
                }
                else if (classifier == null || !IsValue(tok))
                {
                    ParseException.Throw(new ParseException(TextImporter.UnexpectedItemInFile, tok));
                    return;
                }
                else if (tok.Value == AGGREGATE_WORD)
                {
                    if (!ParseAggregate(classifier))
                    {
                        return;
                    }
                }
                else
                {
                    string valueName = tok.Value;
                    tok = lexer.GetNextToken(false);
                    if (tok.Data.Name != SpreadsheetLexerData.QUOTE_TOKEN_NAME)
                    {
                        ParseException.Throw(new ParseException(TextImporter.UnexpectedItemInFile, tok));
                        return;
                    }
                    classifier.ClassifierValues.Add(new ClassifierValue(valueName, lexer.GetQuotedValue().Value));
                }
                tok = lexer.GetNextToken(true);
            }
        }

        /// <summary>
        /// Reads "name value value ..." after _AGGREGATE; false when a value is not one of the
        /// classifier's.
        /// </summary>
        private bool ParseAggregate(Classifier classifier)
        {
            Token nameToken = lexer.GetNextToken(false);
            if (!IsValue(nameToken))
            {
                ParseException.Throw(new ParseException(TextImporter.UnexpectedItemInFile, nameToken));
                return false;
            }
            ClassifierAggregate aggregate = new ClassifierAggregate(nameToken.Value);
            Token tok = lexer.GetNextToken(false);
            while (IsValue(tok))
            {
                ClassifierValue value = classifier.ClassifierValues.Find(cv => cv.Name == tok.Value);
                if (value == null)
                {
                    ParseException.Throw(new ParseException(string.Format(
                        CBMSIT.Properties.Resources.UndefinedClassifierValueFromAggregate, tok.Value, aggregate.Name), tok));
                    return false;
                }
                aggregate.ClassifierValues.Add(value);
                tok = lexer.GetNextToken(false);
            }
            classifier.AggregatesValues.Add(aggregate);
            return true;
        }

        /// <summary>
        /// The values of the tokens up to the end of the line, where it leaves the lexer.
        /// </summary>
        private List<string> ReadToLineEnd()
        {
            List<string> values = new List<string>();
            Token tok = lexer.GetNextToken(false);
            while (IsValue(tok))
            {
                values.Add(tok.Value);
                tok = lexer.GetNextToken(false);
            }
            return values;
        }

        private static bool IsValue(Token tok)
        {
            return tok.Data.Name == SpreadsheetLexerData.WORD_TOKEN_NAME ||
                tok.Data.Name == SpreadsheetLexerData.INTEGER_TOKEN_NAME ||
                tok.Data.Name == SpreadsheetLexerData.DOUBLE_TOKEN_NAME;
        }
    }
}
