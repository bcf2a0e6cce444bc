namespace CBMSIT.TextImport
{
    /// <summary>
    /// The kind of a token; Name is one of the SpreadsheetLexerData names.
    /// </summary>
    public class TokenData
    {
        public string Name;

        public TokenData(string Name)
        {
            this.Name = Name;
        }
    }

    /// <summary>
    /// One token of a text file: its kind, its text, and where it stands in the file.
    /// </summary>
    public class Token
    {
        public TokenData Data;
        public string Value;
        /// <summary>
        /// The line the token starts on, counted from 1.
        /// </summary>
        public int LineNumber;
        /// <summary>
        /// The offset of the token's first character in the file.
        /// </summary>
        public int CharIndex;
        public string File;

        public Token(string Name, string Value, int LineNumber, int CharIndex, string File)
        {
            this.Data = new TokenData(Name);
            this.Value = Value;
            this.LineNumber = LineNumber;
            this.CharIndex = CharIndex;
            this.File = File;
        }

        public override string ToString()
        {
            return Data.Name + " " + Value;
        }
    }
}
