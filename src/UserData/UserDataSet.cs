using System;
using System.Collections.Generic;

namespace CBMSIT.UserData
{
    /// <summary>
    /// An encapsulating object to indirectly provide access to the imported CBMIT 
    /// data. Since the serializer requires all data interrelated to be contained
    /// in a class, this object will allow that class to be de-serialized and return
    /// all imported CBMIT data in a simple object graph.
    /// </summary>
    [Serializable]
    public class UserDataSet
    {
        public List<Classifier> Classifiers;
        public List<AgeClass> AgeClasses;
        public List<DisturbanceType> DisturbanceTypes;

        public List<DisturbanceEvent> DisturbanceEvents;
        public List<Yield> Yields;
        public List<Inventory> Inventories;
        public List<InitializedInventory> InitializedInventory;
        public List<Eligibility> Eligibilities;
        /// <summary>
        /// Yields every row's classifier map, inventory rows first and then initialized rows. A
        /// null list is skipped. The maps are the rows' own dictionaries, so changing one changes
        /// the row.
        /// </summary>
        public IEnumerable<Dictionary<int,string>> GetInventoryClassifierSets(){
            if(Inventories!=null)
            {
                foreach(Inventory row in Inventories)
                {
                    yield return row.ClassifierValues;
                }
            }
            if (InitializedInventory != null)
            {
                foreach (InitializedInventory row in InitializedInventory)
                {
                    yield return row.ClassifierValues;
                }
            }
        }
        /// <summary>
        ///Not yet implemented
        /// </summary>
        public List<TransitionRule> TransitionRules = new List<TransitionRule>();

    }
}
