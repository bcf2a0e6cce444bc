/*
 * Turns rows of classifier values into comma-joined set names and indexes the concrete ones in a
 * ClassifierTree, so partial patterns can later be matched against them. BuildIndexes first loads
 * each classifier's aggregate names into AggregateValues. It then walks inventory, disturbance
 * events, transition rules and yields. A set containing "?" or an aggregate name is rejected for
 * inventory and is simply left unindexed elsewhere. OptimizeOutSpatialUnitWildcardValues rewrites
 * the user data in place when a spatial-unit classifier has a single value, and other writers
 * build their lookup keys with GetClassifierSetName.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CBMSIT.UserData;
using CBMSIT.Mapping;
using CBMSIT.Controllers;

namespace CBMSIT.ProjectCreation
{
    public class ClassifierIndexing
    {
        UserDataSet userdata;
        /// <summary>
        /// Holds only set names with no "?" or aggregate value; filled by BuildIndexes and queried
        /// by GetMatchingClassifierValues.
        /// </summary>
        ClassifierTree tree;
        private Dictionary<String, List<String>> PartialToFullMatches = new Dictionary<String, List<String>>();

        public ClassifierIndexing(UserDataSet userdata)
        {
            this.userdata = userdata;
            this.tree = new ClassifierTree();
        }

        /// <summary>
        /// Builds one name-to-aggregate dictionary per classifier, indexed by the classifier's
        /// position in userdata.Classifiers; Dictionary.Add throws ArgumentException if one
        /// classifier lists two aggregates with the same name.
        /// </summary>
        private void AddAggregates()
        {
            // aggregates for classification
            this.AggregateValues = new Dictionary<string, ClassifierAggregate>[userdata.Classifiers.Count];
            for (int i = 0; i < userdata.Classifiers.Count; i++)
            {
                AggregateValues[i] = new Dictionary<string, ClassifierAggregate>();
                foreach (ClassifierAggregate agg in userdata.Classifiers[i].AggregatesValues)
                {
                    AggregateValues[i].Add(agg.Name, agg);
                }
            }
        }

        /// <summary>
        /// Must run before ContainsAggsOrWildCards is used anywhere, because AggregateValues stays
        /// null until AddAggregates runs here.
        /// </summary>
        public void BuildIndexes()
        {
            AddAggregates();
            foreach (Dictionary<int, string> classifierValues in
                userdata.GetInventoryClassifierSets())
            {

                string name =
                        GetClassifierSetName(classifierValues);
                
                // Inventory sets must be fully concrete; a set such as "a,?" stops the whole
                // build, with the set name in the message.
                if (ContainsAggsOrWildCards(classifierValues))
                {
                    throw new ProjectCreationException("Wildcards may not be used in inventory. Set name: " + name);
                }
                tree.Add(name);
            }

            // Disturbance Events
            foreach (DisturbanceEvent de in userdata.DisturbanceEvents)
            {
                string name =
                        GetClassifierSetName(de.ClassifierValues);
                // Events, rules and yields may use patterns; only their concrete sets enter the
                // tree, so a pattern can later match them.
                if (!ContainsAggsOrWildCards(de.ClassifierValues))
                {
                    tree.Add(name);
                }
            }

            // Transition Rules:
            if (userdata.TransitionRules != null)
            {

                // Source and target are judged separately, so a rule with a wildcard source can
                // still index its target.
                foreach (TransitionRule rule in userdata.TransitionRules)
                {
                    string sourceName;
                    string targetName;

                    sourceName = GetClassifierSetName(
                        rule.SourceClassifierValues);
                    targetName = GetClassifierSetName(
                        rule.TargetClassifierValues);
                    if (!ContainsAggsOrWildCards(rule.SourceClassifierValues))
                    {
                        tree.Add(sourceName);
                    }
                    if (!ContainsAggsOrWildCards(rule.TargetClassifierValues))
                    {
                        tree.Add(targetName);
                    }
                }
            }
            

            // Yield Curves

            foreach (Yield y in userdata.Yields)
            {
                string name =
                        GetClassifierSetName(y.Classifiers);
                if (!ContainsAggsOrWildCards(y.Classifiers))
                {
                    tree.Add(name);
                }
            }
        }

        

        /// <summary>
        /// Copies the tree's matches into a new list, so the caller may change the list freely.
        /// </summary>
        public List<String> GetMatchingClassifierValues(String PartialValues)
        {
            return new List<String>(tree.GetMatches(PartialValues));
        }

        /// <summary>
        /// Acts only when the chosen spatial-unit classifier has exactly one value, since any
        /// pattern in that position can then stand only for that value. Other modes, and
        /// classifiers with several values, leave the data unchanged. Inventory is never touched
        /// here.
        /// </summary>
        public void OptimizeOutSpatialUnitWildcardValues(MappingOptions Mapping)
        {
            switch (Mapping.SpatialUnitOptions.ClassifierMode)
            {
                case SpatialUnitClassifierMode.JoinedAdminEcoClassifier:
                    {
                        // remove wildcards from SPU derivation
                        int ClassifierID = Mapping.SpatialUnitOptions.SPUClassifier.ID;
                        if (Mapping.SpatialUnitOptions.SPUClassifier.ClassifierValues.Count == 1)
                        {
                            // if the classifier only has one classifier value,
                            // we can just assign it to all wildcards.
                            ClassifierValue ReplaceValue =
                                Mapping.SpatialUnitOptions.SPUClassifier.ClassifierValues[0];
                            ReplaceWildCards(ClassifierID, ReplaceValue);
                        }
                        break;
                    }
                // Admin and eco classifiers are checked independently, so one can be collapsed
                // while the other keeps its wildcards.
                case SpatialUnitClassifierMode.SeperateAdminEcoClassifiers:
                    {
                        int AdminClassifierID = Mapping.SpatialUnitOptions.AdminClassifier.ID;
                        int EcoClassifierID = Mapping.SpatialUnitOptions.EcoClassifier.ID;
                        if (Mapping.SpatialUnitOptions.AdminClassifier.ClassifierValues.Count == 1)
                        {
                            ClassifierValue AdminReplaceValue =
                                Mapping.SpatialUnitOptions.AdminClassifier.ClassifierValues[0];
                            ReplaceWildCards(AdminClassifierID,
                                AdminReplaceValue);
                        }
                        if (Mapping.SpatialUnitOptions.EcoClassifier.ClassifierValues.Count == 1)
                        {
                            ClassifierValue EcoReplaceValue =
                                Mapping.SpatialUnitOptions.EcoClassifier.ClassifierValues[0];
                            ReplaceWildCards(EcoClassifierID,
                                EcoReplaceValue);
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Sets the value at ClassifierID to ReplaceValue.Name for every yield, every disturbance
        /// event and both sides of every transition rule, whatever the old value was: "?", an
        /// aggregate or another name.
        /// </summary>
        private void ReplaceWildCards(int ClassifierID,
            ClassifierValue ReplaceValue)
        {
            foreach (Yield y in userdata.Yields)
            {
                if (y.Classifiers[ClassifierID] != ReplaceValue.Name)
                {
                    // replace any wildcards with the single value:
                    y.Classifiers[ClassifierID] = ReplaceValue.Name;
                }
            }

            foreach (DisturbanceEvent de in userdata.DisturbanceEvents)
            {
                if (de.ClassifierValues[ClassifierID] != ReplaceValue.Name)
                {
                    // replace any wildcards with the single value:
                    de.ClassifierValues[ClassifierID] = ReplaceValue.Name;
                }
            }

            if (userdata.TransitionRules != null)
            {
                foreach (TransitionRule tr in userdata.TransitionRules)
                {
                    if (tr.SourceClassifierValues[ClassifierID] != ReplaceValue.Name)
                    {
                        // replace any wildcards with the single value:
                        tr.SourceClassifierValues[ClassifierID] = ReplaceValue.Name;
                    }
                    if (tr.TargetClassifierValues[ClassifierID] != ReplaceValue.Name)
                    {
                        // replace any wildcards with the single value:
                        tr.TargetClassifierValues[ClassifierID] = ReplaceValue.Name;
                    }
                }
            }
        }

        /// <summary>
        /// True only when every comma-separated field is exactly "?": "?,?" gives true, "?,a" gives
        /// false, and " ?" counts as concrete.
        /// </summary>
        private bool IsAllWildCards(String ClassifierValues)
        {
            String[] values = ClassifierValues.Split(',');
            bool AllWildCards = true;
            foreach (String val in values)
            {
                if (!(val == "?"))
                {
                    AllWildCards = false;
                }
            }
            return AllWildCards;
        }

        /// <summary>
        /// Compares position by position, and a "?" in partials matches anything; for example,
        /// {"a","?"} against "a,b" returns true. Extra fields in full are ignored, and a full
        /// string with fewer fields than partials throws IndexOutOfRangeException.
        /// </summary>
        private bool IsPartialToFullMatch(String[] partials, String full)
        {
            String[] fullValues = full.Split(',');
            for (int i = 0; i < partials.Length; i++)
            {
                if ((partials[i] != fullValues[i]) &&
                    (partials[i] != "?"))
                {
                    return false;
                }
            }
            return true;
        }

        public Dictionary<string, ClassifierAggregate>[] AggregateValues;

        /// <summary>
        /// The nth pair in enumeration order is checked against the nth classifier's aggregates, so
        /// the pair's position, not its key, picks the table. An empty dictionary returns false.
        /// </summary>
        public bool ContainsAggsOrWildCards(
            Dictionary<int,string> ClassifierValues)
        {
            int Count = 0;
            foreach (KeyValuePair<int, string> pair in ClassifierValues) 
            {
                if (pair.Value == "?" ||
                    AggregateValues[Count].ContainsKey(pair.Value))
                {
                    return true;
                }
                Count++;
            }
            return false;
        }

        /// <summary>
        /// Joins the values in enumeration order, so {1:"a",2:"b"} gives "a,b". TrimEnd strips
        /// every trailing comma, so {1:"a",2:""} gives "a".
        /// </summary>
        public string GetClassifierSetName(Dictionary<int,string> ClassifierValues)
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<int, string> pair in ClassifierValues)
            {
                sb.Append(pair.Value + ",");
            }
            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// Adds the disturbance type as one more field, so "a,b" with "D" gives "a,b,D"; this is
        /// the key shape the disturbance writer searches in the transition-rule lookup tree.
        /// </summary>
        public string GetClassifierSetNameAndDisturbanceTypeKey(
            Dictionary<int, string> ClassifierValues,
            string DisturbanceType)
        {
            return GetClassifierSetName(ClassifierValues) + "," + DisturbanceType;
        }
    }
}
