using System;

namespace CBMSIT.UserData
{
    /// <summary>
    /// A user disturbance type: the identifier that the other files use, and the name that is
    /// mapped to a default disturbance type.
    /// </summary>
    [Serializable]
    public class DisturbanceType
    {
        public string ID;
        public string Name;
        public string Description;

        public DisturbanceType(string ID, string Name, string Description)
        {
            this.ID = ID;
            this.Name = Name;
            this.Description = Description;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
