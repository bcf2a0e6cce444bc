/*
 * Checks that the user's imported data is fully covered by the mapping options before a project is
 * built. Each Validate method reads the user data and mapping given to the constructor, changes
 * neither, and returns one line per problem built from a resource message template, or an empty
 * string when nothing is wrong. The methods do not depend on each other and can be called in any
 * order. Spatial unit, disturbance type, species and non-forest mappings are each checked by
 * matching classifier value descriptions or type names against the keys of the matching mapping
 * dictionary.
 */
using System;
using System.Linq;
using System.Text;

using CBMSIT.UserData;

using Global;


namespace CBMSIT.Mapping
{
    public class MappingValidator
    {
        /// <summary>
        /// The user data being validated; its Classifiers collection decides whether a mapped
        /// classifier counts as set.
        /// </summary>
        private UserDataSet userdata;
        /// <summary>
        /// The mapping options whose dictionaries must hold a key for every user value.
        /// </summary>
        private MappingOptions mapping;

        /// <summary>
        /// Message templates are loaded from string resources once per validator instance; the ones
        /// that name a value are used with string.Format and take the value's description as their
        /// first argument.
        /// </summary>
        string SPUClassifierNotSetError =
            StringUtilities.GetStringResource("CBMSIT_SPUClassifierNotSetError");
        string SPUClassifierValueNotMappedError =
            StringUtilities.GetStringResource("CBMSIT_SPUClassifierValueNotMappedError");
        string EcoClassifierNotMappedError =
            StringUtilities.GetStringResource("CBMSIT_EcoClassifierNotMappedError");
        string EcoClassifierValueNotMappedError =
             StringUtilities.GetStringResource("CBMSIT_EcoClassifierValueNotMappedError");
        string AdminClassifierNotSetError =
            StringUtilities.GetStringResource("CBMSIT_AdminClassifierNotSetError");
        string AdminClassifierValueNotMappedError =
            StringUtilities.GetStringResource("CBMSIT_AdminClassifierValueNotMappedError");
        string SingleSpatialUnitClassifierNotSetError =
            StringUtilities.GetStringResource("CBMSIT_SingleSpatialUnitClassifierNotSetError");
        string DisturbanceTypeMappingError =
            StringUtilities.GetStringResource("CBMSIT_DisturbanceTypeMappingError");
        string SpeciesClassifierValueMappingError =
            StringUtilities.GetStringResource("CBMSIT_SpeciesClassifierValueMappingError");
        string SpeciesClassifierNotAssignedError =
            StringUtilities.GetStringResource("CBMSIT_SpeciesClassifierNotAssignedError");
        string NonForestClassifierNotAssignedError =
            StringUtilities.GetStringResource("CBMSIT_NonForestClassifierNotAssignedError");
        string NonForestClassifierValueNotMappedError =
            StringUtilities.GetStringResource("CBMSIT_NonForestClassifierValueNotMappedError");

        public MappingValidator(UserDataSet UserData, MappingOptions Mapping)
        {
            userdata = UserData;
            mapping = Mapping;
        }

        public string ValidateSPUMapping()
        {
            StringBuilder errors = new StringBuilder();

            // Only the three modes below are checked; any other mode value adds nothing, so the
            // result is an empty string.
            switch (mapping.SpatialUnitOptions.ClassifierMode)
            {
                case SpatialUnitClassifierMode.JoinedAdminEcoClassifier:
                    // If the joined classifier is not among the user's classifiers, its values are
                    // not checked, and only the one not-set message is reported.
                    if (!userdata.Classifiers.Contains(mapping.SpatialUnitOptions.SPUClassifier))
                    {
                        errors.AppendLine(SPUClassifierNotSetError);
                    }
                    else
                    {
                        // The values come from the classifier object held in the mapping options,
                        // not from the user data's copy looked up by index as in
                        // ValidateNonForestTypeMapping.
                        foreach (ClassifierValue cv in mapping.SpatialUnitOptions.SPUClassifier.ClassifierValues)
                        {
                            // Mapping dictionaries are keyed by the value's Description, not its
                            // Name; a value with no key adds one message naming that description.
                            if (!mapping.SpatialUnitOptions.SPUClassifierMapping.ContainsKey(cv.Description))
                            {
                                errors.AppendLine(string.Format(SPUClassifierValueNotMappedError, cv.Description));
                            }
                        }
                    }
                    break;
                // The eco and admin classifiers are checked independently, so problems with both
                // are reported together in one result.
                case SpatialUnitClassifierMode.SeperateAdminEcoClassifiers:
                    if (!userdata.Classifiers.Contains(mapping.SpatialUnitOptions.EcoClassifier))
                    {
                        errors.AppendLine(EcoClassifierNotMappedError);
                    }
                    else
                    {
                        foreach (ClassifierValue cv in mapping.SpatialUnitOptions.EcoClassifier.ClassifierValues)
                        {
                            if (!mapping.SpatialUnitOptions.EcoClassifierMapping.ContainsKey(cv.Description))
                            {
                                errors.AppendLine(string.Format(EcoClassifierValueNotMappedError, cv.Description));
                            }
                        }
                    }
                    if (!userdata.Classifiers.Contains(mapping.SpatialUnitOptions.AdminClassifier))
                    {
                        errors.AppendLine(AdminClassifierNotSetError);
                    }
                    else
                    {
                        foreach(ClassifierValue cv in mapping.SpatialUnitOptions.AdminClassifier.ClassifierValues)
                        {
                            if (!mapping.SpatialUnitOptions.AdminClassifierMapping.ContainsKey(cv.Description))
                            {
                                errors.AppendLine(string.Format(AdminClassifierValueNotMappedError, cv.Description));
                            }
                        }
                    }
                    break;
                case SpatialUnitClassifierMode.SingleDefaultSpatialUnit:
                    // Only null or empty counts as unset; a string of spaces passes this check.
                    if (mapping.SpatialUnitOptions.SingleDefaultSpatialUnit == null || mapping.SpatialUnitOptions.SingleDefaultSpatialUnit == "")
                    {
                        errors.AppendLine(SingleSpatialUnitClassifierNotSetError);
                    }
                    break;
            }
            return errors.ToString();
        }

        public string ValidateDisturbanceTypeMapping()
        {
            StringBuilder errors = new StringBuilder();

            // Every user disturbance type must have its Name as a key in the mapping; with no user
            // disturbance types the result is empty.
            foreach (DisturbanceType dt in userdata.DisturbanceTypes)
            {
                if (!mapping.DisturbanceTypeOptions.Mapping.ContainsKey(dt.Name))
                {
                    errors.AppendLine(string.Format(DisturbanceTypeMappingError, dt.Name));
                }
            }
            return errors.ToString();
        }

        public string ValidateSpeciesMapping()
        {
            StringBuilder errors = new StringBuilder();
            // A null species classifier or one missing from the user data gives the single
            // not-assigned message, and no value is checked.
            if (mapping.SpeciesOptions.SpeciesClassifier != null &&
                    userdata.Classifiers.Contains(mapping.SpeciesOptions.SpeciesClassifier))
            {
                foreach (ClassifierValue cv in mapping.SpeciesOptions.SpeciesClassifier.ClassifierValues)
                {
                    if (!mapping.SpeciesOptions.SpeciesTypeMappings.ContainsKey(cv.Description))
                    {
                        errors.AppendLine(string.Format(SpeciesClassifierValueMappingError, cv.Description));
                    }
                }
            }
            else
            {
                errors.AppendLine( SpeciesClassifierNotAssignedError );
            }
            return errors.ToString();
        }

        public string ValidateNonForestTypeMapping()
        {
            StringBuilder errors = new StringBuilder();
            
            //This is overridden at the moment to remove errors for multiple species classifiers
            if (!mapping.SpeciesOptions.SpeciesANDNonForestClassifier && mapping.NonForestOptions.HasClassifier)
            {
                if (!userdata.Classifiers.Contains(mapping.NonForestOptions.NonForestClassifier))
                {
                    errors.AppendLine(NonForestClassifierNotAssignedError);
                }
                else
                {
                    // The values are read from the user data's classifier at the mapping
                    // classifier's Index, so that Index must be a valid position in
                    // userdata.Classifiers.
                    foreach (ClassifierValue cv in userdata.Classifiers[mapping.NonForestOptions.NonForestClassifier.Index].ClassifierValues)
                    {
                        if (!mapping.NonForestOptions.NonForestTypeMapping.ContainsKey(cv.Description))
                        {
                            errors.AppendLine(string.Format(NonForestClassifierValueNotMappedError, cv.Description));
                        }
                    }
                }
            }
            return errors.ToString();
        }
    }
}
