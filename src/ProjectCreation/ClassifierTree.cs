/*
 * Stores classifier sets, which are comma-separated strings where "?" is a wildcard, and finds the
 * stored sets that match a query set, most specific first. Add puts a set with exactly one
 * non-wildcard token into a dictionary keyed by position, and every other set into a tree with one
 * level per token. GetMatches gathers matches from both stores and sorts them with
 * ClassifierSetComparison; GetBestMatch takes the first. Splitting drops empty entries, so "a,,b"
 * counts as the two tokens a and b.
 */
using System;
using System.Collections.Generic;

namespace CBMSIT.ProjectCreation
{
    public class ClassifierTree
    {
        /// <summary>
        /// Starts true and no member of this class assigns it, so one-value sets go to
        /// SingleClassifierValueSets rather than into the tree.
        /// </summary>
        private bool UseSingleValues = true;

        /// <summary>
        /// Holds no value of its own; its children are the first tokens of the sets stored in the
        /// tree.
        /// </summary>
        private ClassifierTreeNode Root = new ClassifierTreeNode();

        /// <summary>
        /// Maps the position of the single specific token, then that token, to the full set string.
        /// For example, "?,b,?" is stored under 1 and then "b". The first set added for a given
        /// position and value is kept.
        /// </summary>
        private Dictionary<int, Dictionary<string, string>> SingleClassifierValueSets =
            new Dictionary<int, Dictionary<string, string>>();

        public ClassifierTree()
        {
        }

        /// <summary>
        /// One token in a tree path, stored in its parent's Children under that token; "?" is an
        /// ordinary key there.
        /// </summary>
        public class ClassifierTreeNode
        {
            public Dictionary<string, ClassifierTreeNode> Children = new Dictionary<string, ClassifierTreeNode>();
            public string ClassifierValue;
            /// <summary>
            /// Holds the full set string, but only when this node was created as the last token of
            /// an added set; GetMatchesFromTree returns it for a complete path.
            /// </summary>
            public string TerminalValue;

            public override string ToString()
            {
                return ClassifierValue;
            }
        }

        /// <summary>
        /// Returns true when exactly one token is not "?", and gives that token's position and
        /// value. For "?,b,?" there are 2 wildcards among 3 tokens, so it returns true with 1 and
        /// "b". It returns false for "a,b" and for "?,?", and a lone "a" returns true with 0.
        /// </summary>
        public bool IsSingleClassifierValue(string set, out int ClassifierIndex, out string ClassifierValue)
        {
            ClassifierIndex = 0;
            ClassifierValue = "";
            int numWildcards = 0;
            int specificValueIndex = 0;

            int classifierValueIndex = 0;
            string[] tokens = set.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string token in tokens)
            {
                if (token == "?")
                {
                    numWildcards += 1;
                }
                else
                {
                    specificValueIndex = classifierValueIndex;
                }

                classifierValueIndex++;
            }

            // When there are no tokens the right side is -1, which a count never equals, so an
            // empty set returns false.
            if (numWildcards == tokens.Length - 1)
            {
                ClassifierIndex = specificValueIndex;
                ClassifierValue = tokens[specificValueIndex];
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each set goes to exactly one of the two stores, so GetMatches never gets the same set
        /// from both; adding a set that is already present changes nothing.
        /// </summary>
        public void Add(string Classifierset)
        {
            string Value = null;
            int ClassifierIndex = 0;
            if (UseSingleValues && IsSingleClassifierValue(Classifierset, out ClassifierIndex, out Value))
            {
                if (!SingleClassifierValueSets.ContainsKey(ClassifierIndex))
                {
                    SingleClassifierValueSets.Add(ClassifierIndex, new Dictionary<string, string>());
                    SingleClassifierValueSets[ClassifierIndex].Add(Value, Classifierset);
                }
                else
                {
                    if (!SingleClassifierValueSets[ClassifierIndex].ContainsKey(Value))
                    {
                        SingleClassifierValueSets[ClassifierIndex].Add(Value, Classifierset);
                    }
                }
            }
            else
            {
                ClassifierTreeNode Parent = Root;
                string[] Tokens = Classifierset.Split(new string[] {
                                                      ","
                                                  },
                                                  StringSplitOptions.RemoveEmptyEntries);
                // Only a node created at this last depth gets TerminalValue; a path that already
                // exists is walked without being changed.
                int FinalIndex = Tokens.Length - 1;
                int Depth = 0;
                foreach (string Token in Tokens)
                {
                    if (!Parent.Children.ContainsKey(Token))
                    {
                        ClassifierTreeNode Child = new ClassifierTreeNode() { ClassifierValue = Token };
                        if (Depth == FinalIndex)
                        {
                            //tag with terminal so we know when we get back to the actual value
                            Child.TerminalValue = Classifierset;
                        }


                        Parent.Children.Add(Child.ClassifierValue, Child);
                        Parent = Child;
                    }
                    else
                    {
                        Parent = Parent.Children[Token];
                    }
                    Depth++;
                }
            }
        }

        /// <summary>
        /// Walks the tree one query token per level while keeping a list of candidate paths. A
        /// stored "?" matches any query token, a query "?" matches any stored token, and otherwise
        /// the tokens must be equal. When a node has more than one matching child, the path is
        /// copied so that each child gets its own path. The query needs at least one token, because
        /// the root step reads index 0.
        /// </summary>
        private IEnumerable<string> GetMatchesFromTree(string ClassifierSet)
        {
            List<List<ClassifierTreeNode>> Prefixes = new List<List<ClassifierTreeNode>>();
            int Depth = 0;

            List<ClassifierTreeNode> newValues = new List<ClassifierTreeNode>();

            string[] ClassifierSetTokens = ClassifierSet.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            // A query "?" at the first position starts a path at every first token in the tree.
            if (ClassifierSetTokens[Depth] == "?")
            {
                foreach (KeyValuePair<string, ClassifierTreeNode> item in Root.Children)
                {
                    newValues.Add(item.Value);
                }
            }
            else
            {
                if (Root.Children.ContainsKey("?"))
                {
                    newValues.Add(Root.Children["?"]);
                }
                if (Root.Children.ContainsKey(ClassifierSetTokens[Depth]))
                {
                    newValues.Add(Root.Children[ClassifierSetTokens[Depth]]);
                }
            }
            //take any wildcard matches along with specific value at root level
            foreach (ClassifierTreeNode child in newValues)
            {
                Prefixes.Add(new List<ClassifierTreeNode> { child });
            }

            // Example: the tree holds "a,b,c" and "a,?,c" and the query is "a,b,c". The root gives
            // the path [a]. At level 1, node a has the children b and ?, so [a] takes ? and a copy
            // [a,b] is added. At level 2 both paths take c, so both sets match.
            Depth = 1;
            while (Depth < ClassifierSetTokens.Length)
            {
                // Only the paths that exist when this level starts are extended; paths appended
                // during the level already hold this level's node and wait for the next level.
                int prefix_count = Prefixes.Count;
                List<List<ClassifierTreeNode>> deadpaths = new List<List<ClassifierTreeNode>>();
                for (int i = 0; i < prefix_count; i++)
                {
                    List<ClassifierTreeNode> prefix = Prefixes[i];
                    ClassifierTreeNode prefixLast = prefix[prefix.Count - 1];
                    // With a single child, the path is extended if that child matches. Otherwise
                    // it is marked dead and removed after the loop, because removing it now would
                    // shift the indices being walked.
                    if (prefixLast.Children.Count == 1)
                    {
                        Dictionary<string, ClassifierTreeNode>.Enumerator enumerator = prefixLast.Children.GetEnumerator();
                        enumerator.MoveNext();
                        ClassifierTreeNode child = enumerator.Current.Value;
                        if (child.ClassifierValue == "?" || child.ClassifierValue == ClassifierSetTokens[Depth] || ClassifierSetTokens[Depth] == "?")
                        {
                            prefix.Add(child);
                        }
                        else
                        {
                            deadpaths.Add(prefix);
                        }
                    }
                    else if (prefixLast.Children.Count > 1)
                    {
                        // With several children and a query "?", every child matches: the first
                        // one extends this path and each further child gets a copy.
                        if (ClassifierSetTokens[Depth] == "?")
                        {
                            bool firstValue = true;
                            foreach (KeyValuePair<string, ClassifierTreeNode> item in prefixLast.Children)
                            {
                                if (firstValue)
                                {
                                    firstValue = false;
                                    prefix.Add(item.Value);
                                }
                                else
                                {
                                    //for every other value beyond the first, we create a brand new pathway, tweaking the last node to the value of the wildcard match
                                    List<ClassifierTreeNode> NewPath = prefix.GetRange(0, prefix.Count - 1);
                                    NewPath.Add(item.Value);
                                    Prefixes.Add(NewPath);
                                }
                            }
                        }
                        else
                        {
                            // When both "?" and the exact value exist, the exact value takes a new
                            // pathway, as in the wildcard case above.
                            if (prefixLast.Children.ContainsKey("?"))
                            {
                                prefix.Add(prefixLast.Children["?"]);
                            }
                            if (prefixLast.Children.ContainsKey(ClassifierSetTokens[Depth]))
                            {
                                // Compares the path's end with the node it ended on before this
                                // level. If the path was just extended with the stored "?", the
                                // exact child gets a copy of the path without that "?"; otherwise
                                // the path itself takes the exact child.
                                if (prefix[prefix.Count - 1] != prefixLast)
                                {
                                    List<ClassifierTreeNode> NewPath = prefix.GetRange(0, prefix.Count - 1);
                                    NewPath.Add(prefixLast.Children[ClassifierSetTokens[Depth]]);
                                    Prefixes.Add(NewPath);
                                }
                                else
                                {
                                    prefix.Add(prefixLast.Children[ClassifierSetTokens[Depth]]);
                                }
                            }
                        }
                    }
                }
                foreach (List<ClassifierTreeNode> deadpath in deadpaths)
                {
                    Prefixes.Remove(deadpath);
                }
                Depth++;
            }

            // A path that was not extended at some level (because it had no children, or several
            // children with none matching) is one node short and can only fall further behind, so
            // only paths with one node per query token count. Each such path yields its last
            // node's TerminalValue.
            foreach (List<ClassifierTreeNode> item in Prefixes)
            {
                if (item.Count == ClassifierSetTokens.Length)
                {
                    yield return item[item.Count - 1].TerminalValue;
                }
            }
        }

        /// <summary>
        /// Looks at each query position. A "?" yields every stored one-value set whose specific
        /// token is at that position, and a specific token yields the stored set with that same
        /// token there, if there is one. For the query "a,?" with the stored sets "a,?" and "?,x",
        /// position 0 yields "a,?" and position 1 yields "?,x".
        /// </summary>
        private IEnumerable<string> GetSingleMatches(string ClassifierSet)
        {
            string[] Tokens = ClassifierSet.Split(new string[] {
                                                      ","
                                                  },
                                                  StringSplitOptions.RemoveEmptyEntries);

            int Index = 0;
            foreach (string Token in Tokens)
            {
                if (Token == "?")
                {
                    if (SingleClassifierValueSets.ContainsKey(Index))
                    {
                        foreach (string Value in SingleClassifierValueSets[Index].Values)
                        {
                            yield return Value;
                        }
                    }
                }
                else
                {
                    if (SingleClassifierValueSets.ContainsKey(Index))
                    {
                        if (SingleClassifierValueSets[Index].ContainsKey(Token))
                        {
                            yield return SingleClassifierValueSets[Index][Token];
                        }
                    }
                }
                Index += 1;
            }
        }

        /// <summary>
        /// Collects every match into a list before sorting, so the most specific sets come first;
        /// in the example tree "a,b,c" (three specific tokens) sorts ahead of "a,?,c" (two).
        /// </summary>
        public IEnumerable<string> GetMatches(string ClassifierSet)
        {
            List<string> Matches = new List<string>();
            Comparison<string> SortOrder = ClassifierSetComparison;
            if (UseSingleValues)
            {
                Matches.AddRange(GetMatchesFromTree(ClassifierSet));
                Matches.AddRange(GetSingleMatches(ClassifierSet));
                Matches.Sort(SortOrder);
                return Matches;
            }
            else
            {
                Matches.AddRange(GetMatchesFromTree(ClassifierSet));
                Matches.Sort(SortOrder);
                return Matches;
            }
        }

        /// <summary>
        /// Returns the first entry of the sorted list, which is the most specific match, or null
        /// when nothing matches.
        /// </summary>
        public string GetBestMatch(string ClassifierSet)
        {
            foreach (var match in GetMatches(ClassifierSet))
            {
                return match;
            }
            return null;
        }

        /// <summary>
        /// returns -1 when LeftSet has more non-wildcard values than the right set,
        /// returns 1 when RightSet has more non-wildcard values than the left set,
        /// falls back to alphanumeric sort if there is a tie.
        /// </summary>
        /// <param name="LeftSet"></param>
        /// <param name="RightSet"></param>
        /// <returns></returns>
        public static int ClassifierSetComparison(string LeftSet, string RightSet)
        {
            string[] LeftSetTokens = LeftSet.Split(new string[] {
                                                       ","
                                                   },
                                                   StringSplitOptions.RemoveEmptyEntries);


            string[] RightSetTokens = RightSet.Split(new string[] {
                                                         ","
                                                     },
                                                     StringSplitOptions.RemoveEmptyEntries);
            int LeftMatches = 0;
            int RightMatches = 0;
            // The loop runs over the left set's length and reads the right set at the same
            // positions, so the right set needs at least as many tokens; any extra right tokens
            // are not counted.
            for (int i = 0; i < LeftSetTokens.Length; i++)
            {
                if (LeftSetTokens[i] != "?")
                {
                    LeftMatches++;
                }
                if (RightSetTokens[i] != "?")
                {
                    RightMatches++;
                }
            }
            //if either the left value is wild, but the right value is set, the right wins
            //if the left value is set, but the right value is wild, the left wins
            if (RightMatches != LeftMatches)
            {
                // With a count of 2 on the left and 1 on the right, 1.CompareTo(2) is negative, so
                // the left set sorts first.
                return RightMatches.CompareTo(LeftMatches);
            }
            // When the counts are equal, the first position where only one side is "?" decides:
            // "a,?" against "?,b" returns -1 at position 0.
            for (int i = 0; i < LeftSetTokens.Length; i++)
            {
                if (LeftSetTokens[i] == "?" && RightSetTokens[i] != "?")
                {
                    return 1;
                }
                if (RightSetTokens[i] == "?" && LeftSetTokens[i] != "?")
                {
                    return -1;
                }
            }
            //if we've made it here, the left and right sets have the same qualifiers; do an alpha-numerical sort

            return LeftSet.CompareTo(RightSet);
        }
    }
}
