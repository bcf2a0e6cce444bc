/*
 * Reads an age class text file into the AgeClasses list as a run of name and size pairs. Each
 * class gets a start year derived from the sizes of the classes listed before it. The constructor
 * opens the file and wraps it in a lexer. A caller then calls ParseAgeClassFile, reads AgeClasses
 * and disposes the parser. ParseAgeClassFile steps past at most one leading line break or comment
 * token before ParseAgeClasses consumes tokens until the stream ends.
 */
using System;
using System.Collections.Generic;
using CBMSIT.UserData;

namespace CBMSIT.TextImport
{
    public class AgeClassParser : IDisposable
    {
        /// <summary>
        /// Filled in file order, and each entry's start year depends on every class listed before
        /// it.
        /// </summary>
        public List<AgeClass> AgeClasses = new List<AgeClass>();
        Lexer lexer;
        public AgeClassParser(string Path)
        {
            lexer = new Lexer(new ReadAheadStream(
                System.IO.File.OpenRead(Path)));
        }

        /// <summary>
        /// Closes the file, which the lexer otherwise holds open until it reads the end.
        /// </summary>
        public void Dispose()
        {
            lexer.Dispose();
        }
        public void ParseAgeClassFile()
        {
            Token currentToken = lexer.GetCurrent();
            switch (currentToken.Data.Name)
            {
                case "LF":
                case "CR":
                case "CRLF":
                case "CommentLine":
                    lexer.GetNextToken(true);
                    ParseAgeClasses();
                    break;
                case "Word":
                    ParseAgeClasses();
                    break;
                default:
                    ParseException.Throw(new ParseException(
                        TextImporter.UnexpectedItemInFile, currentToken));

                    break;
            }
        }
        private void ParseAgeClasses()
        {
            Token currentToken = lexer.GetCurrent();
            // Running start year for the next class. Example: pairs AC0 0, AC1 20, AC2 20 give
            // start years 0, 1 and 21, because the size zero class sets the next start to 1 and
            // each later size is then added on.
            int startYear = 0;
            while (lexer.EndOfStream == false)
            {
                if (currentToken.Data.Name == "Word")
                {
                    string name = currentToken.Value;
                    // The size must be the very next token after the name; anything other than an
                    // Integer is reported as a size error.
                    currentToken = lexer.GetNextToken(true);
                    if (currentToken.Data.Name == "Integer")
                    {
                        int size = Convert.ToInt32(currentToken.Value);
                        AgeClass ageClass = new AgeClass(name, size, startYear);
                        AgeClasses.Add(ageClass);
                        if (size == 0)
                        {
                            //age class of field 0
                            startYear = 1;
                        }
                        else
                        {
                            //if its not age class of field 0, 
                            //add the size of this class to the *start* year of the age class
                            //for the next age class start year
                            startYear += size;
                        }
                        currentToken = lexer.GetNextToken(true);
                    }
                    else
                    {
                        // If ParseException.Throw returns, parsing stops here and the classes
                        // already added stay in the list.
                        ParseException.Throw(new ParseException(TextImporter.AgeClassSizeError, currentToken));
                        return;
                    }
                }
                else
                {
                    // Any token where a name should be that is not a Word, such as a number, stops
                    // parsing the same way.
                    ParseException.Throw(new ParseException(
                        TextImporter.AgeClassNameError, currentToken));
                    return;
                }
            }
        }
    }
}
