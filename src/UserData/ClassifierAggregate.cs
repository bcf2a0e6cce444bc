/*
 * Names a group of classifier values; the constructor starts the value list empty, and the setter
 * can replace it with any list, including null.
 */
using System;
using System.Collections.Generic;
using CBMSIT.Controllers;
namespace CBMSIT.UserData
{
    [Serializable]
    public class ClassifierAggregate
    {
        string name;
        public string Name { get { return name; } set { name = value; } }
        List<ClassifierValue> classifierValues;
        public List<ClassifierValue> ClassifierValues
        {
            get { return classifierValues; }
            set { classifierValues = value; }
        }

        public ClassifierAggregate(string Name)
        {
            name = Name;
            classifierValues = new List<ClassifierValue>();
        }

    }
}
