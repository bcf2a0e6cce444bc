/*
 * Carries the file, line, character offset and length of the token that caused a parse error, and
 * collects errors in a static pool instead of unwinding the stack.
 */
using System;
using System.Collections.Generic;

namespace CBMSIT.TextImport
{
    public class ParseException : Exception
    {
        private static List<ParseException> errorPool = null;
        /// <summary>
        /// Created on first read under padlock and then shared by every parser in the process.
        /// </summary>
        public static List<ParseException> ErrorPool
        {
            
            get
            {
                lock (padlock) // Use a global lock object
                {
                    if (errorPool == null)
                        errorPool = new List<ParseException>();
                    return errorPool;
                }
            }
        }
        private static readonly object padlock = new object();
        
        public int Offset;
        public int Length;
        public string file;
        public int LineNumber;
        public Token token;


        public ParseException(string Message, Token token)
            : base(Message)
        {
            LineNumber = token.LineNumber;
            file = token.File;
            Offset = token.CharIndex;
            // Length comes from the token text, so the token's Value must not be null.
            Length = token.Value.Length;
            this.token = token;
        }

        public ParseException(string Message, Token token, Exception innerException)
            : base(Message, innerException)
        {
            LineNumber = token.LineNumber;
            file = token.File;
            Offset = token.CharIndex;
            Length = token.Value.Length;
            this.token = token;
        }

        /// <summary>
        /// Records the error without throwing; each caller returns on its own after calling it.
        /// </summary>
        public static void Throw(ParseException ex)
        {            
            ErrorPool.Add(ex);
        }
    }
}
