-- The project database: the tables and columns that project creation writes and reads, in
-- types that both Jet and SQLite take. ProjectCreator runs each statement, split at the
-- semicolons, against a new project file.
CREATE TABLE tblAgeClass (AgeClassID INTEGER PRIMARY KEY, Name VARCHAR(255), ClassSize INTEGER,
    StartAge INTEGER, EndAge INTEGER);
CREATE TABLE tblClassifiers (ClassifierID INTEGER PRIMARY KEY, Name VARCHAR(255));
CREATE TABLE tblClassifierValues (ClassifierValueID INTEGER PRIMARY KEY, ClassifierID INTEGER,
    Name VARCHAR(255), Description VARCHAR(255));
CREATE TABLE tblClassifierSets (ClassifierSetID INTEGER PRIMARY KEY, Name VARCHAR(255));
CREATE TABLE tblClassifierSetValues (ClassifierSetID INTEGER, ClassifierID INTEGER,
    ClassifierValueID INTEGER);
CREATE TABLE tblSPU (SPUID INTEGER PRIMARY KEY, DefaultSPUID INTEGER, AdminBoundaryID INTEGER,
    EcoBoundaryID INTEGER);
CREATE TABLE tblSPUGroup (SPUGroupID INTEGER PRIMARY KEY, Name VARCHAR(255));
CREATE TABLE tblSPUGroupLookup (SPUGroupID INTEGER, SPUID INTEGER);
CREATE TABLE tblDisturbanceType (DistTypeID INTEGER PRIMARY KEY, Name VARCHAR(255),
    Description VARCHAR(255), DefaultDistTypeID INTEGER);
CREATE TABLE tblSpeciesType (SpeciesTypeID INTEGER PRIMARY KEY, SpeciesTypeName VARCHAR(255),
    ForestTypeID INTEGER, CanFI_Code INTEGER, DefaultSpeciesTypeID INTEGER, GenusID INTEGER);
CREATE TABLE tblGC (GCID INTEGER PRIMARY KEY, ClassifierSetID INTEGER, SpeciesTypeID INTEGER);
CREATE TABLE tblYieldLookup (GCID INTEGER, AgeClassID INTEGER, Volume DOUBLE);
CREATE TABLE tblInventory (InventoryID INTEGER PRIMARY KEY, ClassifierSetID INTEGER, SPUID INTEGER,
    Age INTEGER, Area DOUBLE, SVOID INTEGER, Delay INTEGER, UNFCCCLandClass INTEGER,
    HistoricDistTypeID INTEGER, LastPassDistTypeID INTEGER);
CREATE TABLE tblSVLAttributes (InventoryID INTEGER PRIMARY KEY, KyotoFlag1 INTEGER,
    KyotoFlag2 INTEGER, KyotoFlag3 INTEGER, KyotoFlag4 INTEGER, KyotoFlag5 INTEGER,
    KyotoFlag6 INTEGER, YearsSinceLUC INTEGER, CreationDisturbance VARCHAR(255),
    VFSoilPoolC_AG DOUBLE, VFSoilPoolC_BG DOUBLE, FSoilPoolC_AG DOUBLE, FSoilPoolC_BG DOUBLE,
    MSoilPoolC DOUBLE, SSoilPoolC_AG DOUBLE, SSoilPoolC_BG DOUBLE, StemSnagPoolC_SW DOUBLE,
    BranchSnagPoolC_SW DOUBLE, StemSnagPoolC_HW DOUBLE, BranchSnagPoolC_HW DOUBLE,
    BlackCPool DOUBLE, PSoilPoolC DOUBLE, ManagementTypeID INTEGER, MaturityTypeID INTEGER,
    YearsInState INTEGER, SWMerchantableBiomassCarbon DOUBLE, SWFoliageBiomassCarbon DOUBLE,
    SWSubMerchantableBiomassCarbon DOUBLE, SWOtherBiomassCarbon DOUBLE,
    SWCoarseRootBiomassCarbon DOUBLE, SWFineRootBiomassCarbon DOUBLE,
    HWMerchantableBiomassCarbon DOUBLE, HWFoliageBiomassCarbon DOUBLE,
    HWSubMerchantableBiomassCarbon DOUBLE, HWOtherBiomassCarbon DOUBLE,
    HWCoarseRootBiomassCarbon DOUBLE, HWFineRootBiomassCarbon DOUBLE);
CREATE TABLE tblGCAssociation (InventoryID INTEGER, GCID INTEGER);
CREATE TABLE tblTransitionRuleOptions (OptionID INTEGER PRIMARY KEY, BeginSWAge INTEGER,
    EndSWAge INTEGER, BeginHWAge INTEGER, EndHWAge INTEGER, Description VARCHAR(255));
CREATE TABLE tblTransitionRuleOptionsLookup (OptionNumber INTEGER PRIMARY KEY, OptionID INTEGER,
    Proportion DOUBLE, ManagementTypeID INTEGER, ClassifierSetID INTEGER, RegenDelay DOUBLE,
    ResetAge DOUBLE);
CREATE TABLE tblDisturbanceGroupScenario (DisturbanceGroupScenarioID INTEGER PRIMARY KEY,
    SPUGroupID INTEGER, DistTypeID INTEGER, Name VARCHAR(255), Description VARCHAR(255));
CREATE TABLE tblSPUGroupTRScenario (SPUGroupTRScenarioID INTEGER PRIMARY KEY, Name VARCHAR(255),
    Description VARCHAR(255), SPUGroupID INTEGER, DistTypeID INTEGER);
CREATE TABLE tblSPUGroupTRScenarioLookup (SPUGroupTRScenarioID INTEGER, ClassifierSetID INTEGER,
    OptionID INTEGER, BeginSWAge INTEGER, EndSWAge INTEGER, BeginHWAge INTEGER, EndHWAge INTEGER);
CREATE TABLE tblDisturbanceEventCriteria (CriteriaID INTEGER PRIMARY KEY, Description VARCHAR(255));
CREATE TABLE tblDisturbanceEventCriteriaLookup (CriteriaID INTEGER, CriteriaTypeID INTEGER,
    CRValue DOUBLE);
CREATE TABLE tblDisturbanceEvents (DisturbanceEventID INTEGER PRIMARY KEY,
    DisturbanceGroupScenarioID INTEGER, SVOID INTEGER, TimeStepStart INTEGER,
    TimeStepFinish INTEGER, Efficiency DOUBLE, SortingCondition INTEGER, DistFormat INTEGER,
    DistArea DOUBLE, MerchCarbonToDisturb DOUBLE, PropOfRecordToDisturb DOUBLE,
    ClassifierSetID INTEGER, CriteriaID INTEGER, OptionID INTEGER, OverrideStaticTR BIT);
CREATE TABLE tblSPUGroupDMScenario (SPUGroupDMScenarioID INTEGER PRIMARY KEY, Name VARCHAR(255),
    Description VARCHAR(255), SPUGroupID INTEGER, DistTypeID INTEGER);
CREATE TABLE tblDMAssociation (DMID INTEGER, DistTypeID INTEGER, SPUGroupDMScenarioID INTEGER,
    AnnualOrder INTEGER, Name VARCHAR(255), Description VARCHAR(255));
CREATE TABLE tblSPUGroupClimateScenario (SPUGroupClimateScenarioID INTEGER PRIMARY KEY,
    SPUGroupID INTEGER, Name VARCHAR(255), Description VARCHAR(255));
CREATE TABLE tblClimate (SPUGroupClimateScenarioID INTEGER, TimeStep INTEGER,
    MeanAnnualTemp DOUBLE, MeanAnnualPrecip DOUBLE);
CREATE TABLE tblClimateEffects (SPUGroupClimateScenarioID INTEGER, TempOnFireSlope DOUBLE,
    TempOnFireIntercept DOUBLE, TempOnInsectsSlope DOUBLE, TempOnInsectsIntercept DOUBLE,
    PrecipOnFireSlope DOUBLE, PrecipOnFireIntercept DOUBLE, PrecipOnInsectsSlope DOUBLE,
    PrecipOnInsectsIntercept DOUBLE, GrowthSlope DOUBLE, GrowthIntercept DOUBLE);
CREATE TABLE tblRunDOMTurnoverScenario (RunDOMTurnoverScenarioID INTEGER PRIMARY KEY,
    Name VARCHAR(255));
CREATE TABLE tblRunDMScenario (RunDMScenarioID INTEGER PRIMARY KEY, Name VARCHAR(255));
CREATE TABLE tblRunDMScenarioLookup (RunDMScenarioID INTEGER, SPUGroupDMScenarioID INTEGER);
CREATE TABLE tblRunClimateScenario (RunClimateScenarioID INTEGER PRIMARY KEY, Name VARCHAR(255));
CREATE TABLE tblRunClimateScenarioLookup (RunClimateScenarioID INTEGER,
    SPUGroupClimateScenarioID INTEGER);
CREATE TABLE tblRunDisturbanceScenario (RunDisturbanceScenarioID INTEGER PRIMARY KEY,
    Name VARCHAR(255));
CREATE TABLE tblRunDisturbanceScenarioLookup (RunDisturbanceScenarioID INTEGER,
    DisturbanceGroupScenarioID INTEGER);
CREATE TABLE tblRunTable (RunID INTEGER PRIMARY KEY, Name VARCHAR(255),
    RunDOMTurnoverScenarioID INTEGER, RunDMScenarioID INTEGER, RunClimateScenarioID INTEGER,
    RunDisturbanceScenarioID INTEGER);
CREATE TABLE tblDOMParameters (SoilPoolID INTEGER, RunDOMTurnoverScenarioID INTEGER,
    OrganicMatterDecayRate DOUBLE, ReferenceTemp DOUBLE, Q10 DOUBLE, MaxDecayRate_soft DOUBLE,
    MaxDecayRate_hard DOUBLE, PropToAtmosphere DOUBLE);
CREATE TABLE tblPeat (SoilPoolID INTEGER, RunDOMTurnoverScenarioID INTEGER,
    AnnualCarbonAddition DOUBLE, AnnualCarbonLossRate DOUBLE);
CREATE TABLE tblStandInitialization (StandInitID INTEGER PRIMARY KEY, Name VARCHAR(255));
CREATE TABLE tblSimulation (SimulationID INTEGER PRIMARY KEY, Name VARCHAR(255),
    Description VARCHAR(255), StandInitID INTEGER, RunID INTEGER, ResultsDBName VARCHAR(255),
    ResultsDBPath VARCHAR(255), RulesVersionID INTEGER, NumberOfYearsInTimestep INTEGER);
