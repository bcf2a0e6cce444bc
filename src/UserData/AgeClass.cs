/*
 * Holds a named age class as a start year and size, derives its inclusive end year from them, and
 * uses the name as its string form; the class is marked Serializable.
 */
using System;

namespace CBMSIT.UserData
{
    /// <summary>
    /// New AgeClass object used to maintain user's age class values for comparison
    /// with existing ProjectDataset Age Class values.
    /// </summary>
    [Serializable]
    public class AgeClass
    {
        private string name;
        private int size;
        private int startyear;

        public AgeClass(string Name, int Size, int StartYear)
        {
            this.name = Name;
            this.size = Size;
            this.startyear = StartYear;
        }

        public int Size
        {
            get { return this.size; }
            set { this.size = value; }
        }
        public int StartYear
        {
            get { return this.startyear; }
            set { this.startyear = value; }
        }

        public int EndYear
        {
            // Inclusive end year, clamped at 0; for example, start 10 and size 5 give 14, while
            // start 0 and size 0 give -1, which returns 0.
            get { int end = this.startyear + this.size - 1; if (end >= 0) return end; else return 0; }
        }
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Returns the name alone, so two classes with equal names print the same.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

    }


}
