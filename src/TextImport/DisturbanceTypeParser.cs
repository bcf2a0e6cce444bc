using System;
using System.Collections.Generic;
using System.IO;
using CBMSIT.TextImport;
using CBMSIT.UserData;

namespace CBMSIT.TextImport
{
    /// <summary>
    /// The DisturbanceTypeParser parses a .txt or .csv file containing 
    /// user-defined disturbance type data into an object model
    /// </summary>
    public class DisturbanceTypeParser : IDisposable
    {
        /// <summary>
        /// newdist is never assigned or read in this class.
        /// </summary>
        private DisturbanceEvent newdist;

        /// <summary>
        /// parsed collection defined by calling ParseInputFiles.     
        /// </summary>
        public List<DisturbanceType> DisturbanceTypes = new List<DisturbanceType>();


        private Lexer lexer;

        /// <summary>
        /// Opens the file here. The lexer holds the stream until Dispose.
        /// </summary>
        public DisturbanceTypeParser(string Path)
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
        /// Parses the disturbance file and saves the results to the DisturbanceTypes collection
        /// </summary>
        public void ParseDisturbanceTypesFile()
        {
            Token tok = lexer.GetCurrent();

            // EOF and any token kind not listed fall through, so an empty file gives an empty
            // list.
            switch (tok.Data.Name)
            {
                case SpreadsheetLexerData.CLASSIFIER_START_TOKEN_NAME:
                case SpreadsheetLexerData.CLASSIFIER_END_TOKEN_NAME:
                case SpreadsheetLexerData.BLOCK_CONTENTS_TOKEN_NAME:
                case SpreadsheetLexerData.INTEGER_TOKEN_NAME:
                case SpreadsheetLexerData.DOUBLE_TOKEN_NAME:
                case SpreadsheetLexerData.QUOTE_TOKEN_NAME:
                case SpreadsheetLexerData.SEMICOLON_TOKEN_NAME:
                    ParseException.Throw(new ParseException(TextImporter.UnexpectedItemInFile, tok));
                    break;
                //skip over preceeding blank lines
                case SpreadsheetLexerData.LF_TOKEN_NAME:
                case SpreadsheetLexerData.CR_TOKEN_NAME:
                case SpreadsheetLexerData.CRLF_TOKEN_NAME:
                case SpreadsheetLexerData.COMMENT_LINE_TOKEN_NAME:
                    // GetNextToken passes over every leading blank or comment line; the next token
                    // must then be a word.
                    lexer.GetNextToken();
                    ParseDisturbanceTypes();
                    break;
                //go straight into parsing Disturbance Types
                case SpreadsheetLexerData.WORD_TOKEN_NAME:
                    ParseDisturbanceTypes();
                    break;
            }
        }

        private void ParseDisturbanceTypes()
        {
            Token tok = lexer.GetCurrent();

            // Each line must be exactly a word followed by a quoted description; the first bad
            // token ends the parse.
            while (tok.Data.Name != SpreadsheetLexerData.EOF_TOKEN_NAME)
            {
                if (tok.Data.Name == SpreadsheetLexerData.WORD_TOKEN_NAME)
                {
                    string DistTypeID = tok.Value;
                    tok = lexer.GetNextToken();
                    if (tok.Data.Name == SpreadsheetLexerData.QUOTE_TOKEN_NAME)
                    {
                        tok = lexer.GetQuotedValue();
                        string Description = tok.Value;
                        // The description is passed for two of the constructor's arguments.
                        DisturbanceType Type = new DisturbanceType(DistTypeID, Description, Description);

                        DisturbanceTypes.Add(Type);
                        //done with the line, read in LF in preparation for next line
                        tok = lexer.GetNextToken();
                    }
                    else
                    {
                        ParseException.Throw(new ParseException(TextImporter.UnexpectedItemInFile, tok));
                        return;
                    }
                }
                else
                {
                    ParseException.Throw(new ParseException(TextImporter.UnexpectedItemInFile, tok));
                    return;
                }
            }
        }
    }
}
