using System;
using System.Text;
using System.Text.RegularExpressions;

namespace CBMSIT.TextImport
{
    /// <summary>
    /// Splits a text or .csv file into tokens. Spaces, tabs and commas separate tokens; line
    /// breaks, quotes and semicolons are tokens of their own; a line whose first non-blank
    /// character is "!" is one comment token.
    /// </summary>
    public class Lexer : IDisposable
    {
        private static readonly Regex IntegerPattern = new Regex(@"^[+-]?\d+$");
        private static readonly Regex DoublePattern = new Regex(@"^[+-]?(\d+\.\d*|\.\d+)$");

        private ReadAheadStream stream;
        private Token current;
        private int lineNumber = 1;
        private bool atLineStart = true;

        /// <summary>
        /// Reads the first token, which GetCurrent then returns.
        /// </summary>
        public Lexer(ReadAheadStream stream)
        {
            this.stream = stream;
            current = ReadToken();
        }

        /// <summary>
        /// Closes the stream.
        /// </summary>
        public void Dispose()
        {
            stream.Dispose();
        }

        public bool EndOfStream
        {
            get { return current.Data.Name == SpreadsheetLexerData.EOF_TOKEN_NAME; }
        }

        public Token GetCurrent()
        {
            return current;
        }

        /// <summary>
        /// Moves on to the next token that isn't a line break or comment line.
        /// </summary>
        public Token GetNextToken()
        {
            return GetNextToken(true);
        }

        /// <summary>
        /// Moves on to the next token and returns it; with ignoreNewLines, line breaks and comment
        /// lines are passed over.
        /// </summary>
        public Token GetNextToken(bool ignoreNewLines)
        {
            current = ReadToken();
            while (ignoreNewLines && IsLineBreakOrComment(current))
            {
                current = ReadToken();
            }
            return current;
        }

        /// <summary>
        /// Called on an opening quote: reads the text up to the closing quote, which it consumes,
        /// and returns it as a Word token.
        /// </summary>
        public Token GetQuotedValue()
        {
            int start = stream.Position;
            int line = lineNumber;
            StringBuilder text = new StringBuilder();
            int c = stream.Read();
            while (c != -1 && c != '"')
            {
                if (c == '\n')
                {
                    lineNumber++;
                }
                text.Append((char)c);
                c = stream.Read();
            }
            current = new Token(SpreadsheetLexerData.WORD_TOKEN_NAME, text.ToString(), line, start, stream.Name);
            return current;
        }

        /// <summary>
        /// True for a line break or a comment line, the tokens that GetNextToken can pass over.
        /// </summary>
        internal static bool IsLineBreakOrComment(Token token)
        {
            switch (token.Data.Name)
            {
                case SpreadsheetLexerData.LF_TOKEN_NAME:
                case SpreadsheetLexerData.CR_TOKEN_NAME:
                case SpreadsheetLexerData.CRLF_TOKEN_NAME:
                case SpreadsheetLexerData.COMMENT_LINE_TOKEN_NAME:
                    return true;
            }
            return false;
        }

        private static bool IsSeparator(int c)
        {
            return c == ' ' || c == '\t' || c == ',';
        }

        private Token ReadToken()
        {
            while (IsSeparator(stream.Peek()))
            {
                stream.Read();
            }
            int start = stream.Position;
            int line = lineNumber;
            int c = stream.Read();
            switch (c)
            {
                case -1:
                    return NewToken(SpreadsheetLexerData.EOF_TOKEN_NAME, "", line, start);
                case '\r':
                    lineNumber++;
                    atLineStart = true;
                    if (stream.Peek() == '\n')
                    {
                        stream.Read();
                        return NewToken(SpreadsheetLexerData.CRLF_TOKEN_NAME, "\r\n", line, start);
                    }
                    return NewToken(SpreadsheetLexerData.CR_TOKEN_NAME, "\r", line, start);
                case '\n':
                    lineNumber++;
                    atLineStart = true;
                    return NewToken(SpreadsheetLexerData.LF_TOKEN_NAME, "\n", line, start);
                case '"':
                    atLineStart = false;
                    return NewToken(SpreadsheetLexerData.QUOTE_TOKEN_NAME, "\"", line, start);
                case ';':
                    atLineStart = false;
                    return NewToken(SpreadsheetLexerData.SEMICOLON_TOKEN_NAME, ";", line, start);
            }

            StringBuilder text = new StringBuilder();
            text.Append((char)c);
            if (c == '!' && atLineStart)
            {
                // the comment runs to the end of the line; the line break is a token of its own
                while (stream.Peek() != -1 && stream.Peek() != '\r' && stream.Peek() != '\n')
                {
                    text.Append((char)stream.Read());
                }
                return NewToken(SpreadsheetLexerData.COMMENT_LINE_TOKEN_NAME, text.ToString(), line, start);
            }
            atLineStart = false;
            while (!IsSeparator(stream.Peek()) && stream.Peek() != -1 && stream.Peek() != '\r' &&
                stream.Peek() != '\n' && stream.Peek() != '"' && stream.Peek() != ';')
            {
                text.Append((char)stream.Read());
            }
            string value = text.ToString();
            string kind = SpreadsheetLexerData.WORD_TOKEN_NAME;
            if (IntegerPattern.IsMatch(value))
            {
                kind = SpreadsheetLexerData.INTEGER_TOKEN_NAME;
            }
            else if (DoublePattern.IsMatch(value))
            {
                kind = SpreadsheetLexerData.DOUBLE_TOKEN_NAME;
            }
            else if (value == SpreadsheetLexerData.CLASSIFIER_START_WORD)
            {
                kind = SpreadsheetLexerData.CLASSIFIER_START_TOKEN_NAME;
            }
            return NewToken(kind, value, line, start);
        }

        private Token NewToken(string kind, string value, int line, int start)
        {
            return new Token(kind, value, line, start, stream.Name);
        }
    }
}
