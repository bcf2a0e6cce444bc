/*
 * Describes one classifier with its id, name, position index, values and aggregates. Two instances
 * are equal when ID and Name match, whatever their Index or lists hold. The hash is taken from the
 * text of id followed by the name, so equal objects hash alike.
 */
using System.Collections.Generic;
using System;

namespace CBMSIT.UserData
{
    [Serializable]
    public class  Classifier
    {
        private int id;
        private string classifierName;
        public List<ClassifierValue> ClassifierValues;
        public List<ClassifierAggregate> AggregatesValues;
        private int index;

        public Classifier(int Index,int ID, string ClassifierName)
        {
            id = ID;
            classifierName = ClassifierName;
            index = Index;
            ClassifierValues = new List<ClassifierValue>();
            AggregatesValues = new List<ClassifierAggregate>();
        }

		/// <summary>
		/// Linear scan with an exact, case-sensitive name match; an empty aggregate list gives
		/// false.
		/// </summary>
		public bool ContainsAggregate(string Aggregate)
		{
			foreach (ClassifierAggregate ca in AggregatesValues)
			{
				if (ca.Name == Aggregate)
					return true;
			}
			return false;
		}

        public override bool Equals(object obj)
        {
            if (obj is Classifier)
            {
                Classifier c = (Classifier)obj;
                if (ID == c.ID && Name == c.Name)
                    return true;
                else
                    return false;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Example: id 3 and name Species hash the string 3Species. Changing Name or ID changes
            // the hash, so neither should change while the object is a key in a hash-based
            // collection.
            return (id+classifierName).GetHashCode();
        }

        public string Name
        {
            get { return classifierName; }
            set { classifierName = value; }
        }

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public int Index
        {
            get { return index; }
        }

        public override string ToString()
        {
            return classifierName;
        }
    }
}
