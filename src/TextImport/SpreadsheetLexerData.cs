namespace CBMSIT.TextImport
{
    /// <summary>
    /// The names of the token kinds that the Lexer produces; the parsers compare Token.Data.Name
    /// with these, or with the same names written as literals.
    /// </summary>
    public static class SpreadsheetLexerData
    {
        public const string WORD_TOKEN_NAME = "Word";
        public const string INTEGER_TOKEN_NAME = "Integer";
        public const string DOUBLE_TOKEN_NAME = "Double";
        public const string QUOTE_TOKEN_NAME = "Quote";
        public const string LF_TOKEN_NAME = "LF";
        public const string CR_TOKEN_NAME = "CR";
        public const string CRLF_TOKEN_NAME = "CRLF";
        public const string COMMENT_LINE_TOKEN_NAME = "CommentLine";
        public const string SEMICOLON_TOKEN_NAME = "Semicolon";
        public const string CLASSIFIER_START_TOKEN_NAME = "ClassifierStart";
        public const string CLASSIFIER_END_TOKEN_NAME = "ClassifierEnd";
        public const string BLOCK_CONTENTS_TOKEN_NAME = "BlockContents";
        public const string EOF_TOKEN_NAME = "EOF";

        /// <summary>
        /// A classifier value that matches every value of its classifier.
        /// </summary>
        public const string WILDCARD_CLASSIFIER_VALUE = "?";

        /// <summary>
        /// The word that starts a classifier in the classifier file.
        /// </summary>
        public const string CLASSIFIER_START_WORD = "_CLASSIFIER";
    }
}
