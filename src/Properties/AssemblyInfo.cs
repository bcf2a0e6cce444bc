using System.Runtime.CompilerServices;

// The tests reach the dialog's import, mapping and creation steps without clicks.
[assembly: InternalsVisibleTo("CBMSIT.Tests")]
