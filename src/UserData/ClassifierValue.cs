using System;

namespace CBMSIT.UserData
{
    /// <summary>
    /// One value of a classifier: the name that the data files use, and its description, which
    /// the mappings key on.
    /// </summary>
    [Serializable]
    public class ClassifierValue
    {
        public string Name;
        public string Description;

        public ClassifierValue(string Name, string Description)
        {
            this.Name = Name;
            this.Description = Description;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
