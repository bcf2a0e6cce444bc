/*
 * Two enums that give numeric codes to minimum and maximum criteria on softwood and hardwood age,
 * time since the last disturbance, the last disturbance type and several carbon amounts.
 */
namespace CBMSIT.ProjectCreation
{
	public enum SITDisturbanceCriteriaTypes
	{
		SWMinAge = 0,
		SWMaxAge = 1,
		HWMinAge = 2,
		HWMaxAge = 3,
		MinYearsSinceDist = 4,
		MaxYearsSinceDist = 5,
		LastDistTypeID = 6,
		MinTotBiomassC = 7,
		MaxTotBiomassC = 8,
		MinSWMerchBiomassC = 9,
		MaxSWMerchBiomassC = 10,
		MinHWMerchBiomassC = 11,
		MaxHWMerchBiomassC = 12,
		MinTotalStemSnagC = 13,
		MaxTotalStemSnagC = 14,
		MinSWStemSnagC = 15,
		MaxSWStemSnagC = 16,
		MinHWStemSnagC = 17,
		MaxHWStemSnagC = 18,
		MinTotalStemSnagMerchC = 19,
		MaxTotalStemSnagMerchC = 20,
		MinSWMerchStemSnagC = 21,
		MaxSWMerchStemSnagC = 22,
		MinHWMerchStemSnagC = 23,
		MaxHWMerchStemSnagC = 24
	}

	/// <summary>
	/// Similar names carry different numbers here than in SITDisturbanceCriteriaTypes (SWMinAge is
	/// 0 there and 17 here), and the last disturbance type has two members here but one there, so a
	/// plain cast cannot convert between the two enums.
	/// </summary>
	public enum ProjectDisturbanceCriteriaTypes
	{
		SWMinAge = 17,
		SWMaxAge = 18,
		HWMinAge = 29,
		HWMaxAge = 30,
		MinTimeSinceLastDisturbance = 27,
		MaxTimeSinceLastDisturbance = 28,
		MinLastDisturbanceType = 25,
		MaxLastDisturbanceType = 26,
		MinTotalBiomassC = 1,
		MaxTotalBiomassC = 2,
		MinSoftwoodMerch = 3,
		MaxSoftwoodMerch = 4,
		MinHardwoodMerch = 5,
		MaxHardwoodMerch = 6,
		MinTotalStemSnag = 31,
		MaxTotalStemSnag = 32,
		MinSWStemSnag = 33,
		MaxSWStemSnag = 34,
		MinHWStemSnag = 35,
		MaxHWStemSnag = 36,
		MinTotalStemSnagPlusMerch = 37,
		MaxTotalStemSnagPlusMerch = 38,
		MinSWStemSnagPlusMerch = 39,
		MaxSWStemSnagPlusMerch = 40,
		MinHWStemSnagPlusMerch = 41,
		MaxHWStemSnagPlusMerch = 42
	}
}
