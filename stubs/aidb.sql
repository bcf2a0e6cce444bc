-- Stand-in for the host's defaults database (the archive index at AIDBPath): the host's data
-- can't be had here, so this is a small made-up one with only the tables and columns that
-- CBMDefaultsLookup reads. Its loader splits it at each semicolon and runs every statement
-- through CBMDBObject.ExecuteSQLNonQuery into a new file. Types are ones Jet and SQLite both take.
CREATE TABLE tblAdminBoundaryDefault (AdminBoundaryID INTEGER, AdminBoundaryName VARCHAR(50));
INSERT INTO tblAdminBoundaryDefault VALUES (1, 'Northland');
INSERT INTO tblAdminBoundaryDefault VALUES (2, 'Southland');
CREATE TABLE tblEcoBoundaryDefault (EcoBoundaryID INTEGER, EcoBoundaryName VARCHAR(50));
INSERT INTO tblEcoBoundaryDefault VALUES (1, 'Lowlands');
INSERT INTO tblEcoBoundaryDefault VALUES (2, 'Uplands');
CREATE TABLE tblSPUDefault (SPUID INTEGER, AdminBoundaryID INTEGER, EcoBoundaryID INTEGER);
INSERT INTO tblSPUDefault VALUES (1, 1, 1);
INSERT INTO tblSPUDefault VALUES (2, 1, 2);
INSERT INTO tblSPUDefault VALUES (3, 2, 1);
CREATE TABLE tblSpeciesTypeDefault (SpeciesTypeID INTEGER, SpeciesTypeName VARCHAR(50),
    ForestTypeID INTEGER, CanFI_Code INTEGER, GenusID INTEGER);
INSERT INTO tblSpeciesTypeDefault VALUES (1, 'Spruce', 1, 100, 1);
INSERT INTO tblSpeciesTypeDefault VALUES (2, 'Pine', 1, 200, 2);
INSERT INTO tblSpeciesTypeDefault VALUES (3, 'Aspen', 3, 300, 3);
CREATE TABLE tblNonForestTypeDefault (NonForestTypeID INTEGER, NonForestTypeName VARCHAR(50));
INSERT INTO tblNonForestTypeDefault VALUES (1, 'Grassland');
INSERT INTO tblNonForestTypeDefault VALUES (2, 'Wetland');
CREATE TABLE tblDisturbanceTypeDefault (DistTypeID INTEGER, DistTypeName VARCHAR(50),
    Description VARCHAR(255));
INSERT INTO tblDisturbanceTypeDefault VALUES (1, 'Wildfire', 'Stand-replacing fire');
INSERT INTO tblDisturbanceTypeDefault VALUES (2, 'Clearcut', 'Clearcut harvest');
INSERT INTO tblDisturbanceTypeDefault VALUES (3, 'Insects', 'Insect outbreak');
CREATE TABLE tblClimateDefault (DefaultSPUID INTEGER, Year INTEGER, MeanAnnualTemp DOUBLE,
    MeanAnnualPrecip DOUBLE);
INSERT INTO tblClimateDefault VALUES (1, 1990, 1.5, 450);
INSERT INTO tblClimateDefault VALUES (1, 2000, 1.9, 460);
INSERT INTO tblClimateDefault VALUES (2, 1990, -0.5, 520);
INSERT INTO tblClimateDefault VALUES (2, 2000, -0.2, 530);
INSERT INTO tblClimateDefault VALUES (3, 1990, 3.5, 600);
INSERT INTO tblClimateDefault VALUES (3, 2000, 3.8, 610);
CREATE TABLE tblClimateEffectsDefault (TempOnFireSlope DOUBLE, TempOnFireIntercept DOUBLE,
    TempOnInsectsSlope DOUBLE, TempOnInsectsIntercept DOUBLE, PrecipOnFireSlope DOUBLE,
    PrecipOnFireIntercept DOUBLE, PrecipOnInsectsSlope DOUBLE, PrecipOnInsectsIntercept DOUBLE,
    GrowthSlope DOUBLE, GrowthIntercept DOUBLE);
INSERT INTO tblClimateEffectsDefault VALUES (0.1, 1, 0.2, 1, -0.01, 1, -0.02, 1, 0.03, 1);
CREATE TABLE tblDMAssociationDefault (DefaultDisturbanceTypeID INTEGER,
    DefaultEcoBoundaryID INTEGER, DMID INTEGER, AnnualOrder INTEGER, Name VARCHAR(100),
    Description VARCHAR(255));
INSERT INTO tblDMAssociationDefault VALUES (2, 1, 21, 1, 'Clearcut Lowlands', 'Clearcut matrix');
INSERT INTO tblDMAssociationDefault VALUES (2, 2, 22, 1, 'Clearcut Uplands', 'Clearcut matrix');
INSERT INTO tblDMAssociationDefault VALUES (3, 1, 31, 1, 'Insects Lowlands', 'Insect matrix');
INSERT INTO tblDMAssociationDefault VALUES (3, 2, 32, 1, 'Insects Uplands', 'Insect matrix');
CREATE TABLE tblDMAssociationSPUDefault (DefaultDisturbanceTypeID INTEGER, SPUID INTEGER,
    DMID INTEGER, AnnualOrder INTEGER, Name VARCHAR(100), Description VARCHAR(255));
INSERT INTO tblDMAssociationSPUDefault VALUES (1, 1, 11, 1, 'Wildfire SPU 1', 'Fire matrix');
INSERT INTO tblDMAssociationSPUDefault VALUES (1, 2, 12, 1, 'Wildfire SPU 2', 'Fire matrix');
INSERT INTO tblDMAssociationSPUDefault VALUES (1, 3, 13, 1, 'Wildfire SPU 3', 'Fire matrix');
CREATE TABLE tblDOMParametersDefault (SoilPoolID INTEGER, OrganicMatterDecayRate DOUBLE,
    ReferenceTemp DOUBLE, Q10 DOUBLE, MaxDecayRate_soft DOUBLE, MaxDecayRate_hard DOUBLE,
    PropToAtmosphere DOUBLE);
INSERT INTO tblDOMParametersDefault VALUES (0, 0.5, 10, 2, 1, 1, 0.8);
INSERT INTO tblDOMParametersDefault VALUES (1, 0.1, 10, 2, 1, 1, 0.8);
INSERT INTO tblDOMParametersDefault VALUES (2, 0.01, 10, 2, 1, 1, 0.9);
CREATE TABLE tblPeatDefault (SoilPoolID INTEGER, AnnualCarbonAddition DOUBLE,
    AnnualCarbonLossRate DOUBLE);
INSERT INTO tblPeatDefault VALUES (0, 0.2, 0.01);
INSERT INTO tblPeatDefault VALUES (1, 0.1, 0.005);
