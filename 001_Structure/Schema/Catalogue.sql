-- The catalogue database (SQLite): every table and column that Structure's code reads or writes.
-- Integer columns are INT (read back as Int32), text is TEXT COLLATE NOCASE (compared ignoring case, as in Jet).
-- New IDs are MAX(ID)+1, taken by the code (DBA.GetNextFreeID); no table needs keys of its own.
-- The lookup tables NodeType, NodeSubType, TableName, InformationType and LanguageDependentInfoType are written
-- from StructureEnums by DBA.ImportEnums (Resource1.TemplateDatabase and DatabaseStructureUpdater call it).

CREATE TABLE Node (ID INT, NodeTypeID INT, NodeSubTypeID INT, Label TEXT COLLATE NOCASE);
CREATE TABLE NodeLink (ParentID INT, ChildID INT, SortNo INT);
CREATE TABLE Link (ParentID INT, ChildID INT, ChildTableNameID INT, SortNo INT);
CREATE TABLE NodeType (ID INT PRIMARY KEY ON CONFLICT IGNORE, Label TEXT COLLATE NOCASE);
CREATE TABLE NodeSubType (ID INT PRIMARY KEY ON CONFLICT IGNORE, Label TEXT COLLATE NOCASE);
CREATE TABLE TableName (ID INT PRIMARY KEY ON CONFLICT IGNORE, Content TEXT COLLATE NOCASE, PrimaryKeyName TEXT COLLATE NOCASE);
CREATE TABLE Information (ID INT, DialDefined INT, SortNo INT, InformationTypeID INT, Content TEXT COLLATE NOCASE, NumericContent DOUBLE);
CREATE TABLE InformationLink (ParentID INT, ChildID INT, SortNo INT);
CREATE TABLE InformationType (ID INT PRIMARY KEY ON CONFLICT IGNORE, Label TEXT COLLATE NOCASE, DialDefined INT);
CREATE TABLE LanguageDependentInfo (ID INT, LanguageID INT, DialDefined INT, SortNo INT, LanguageDependentInfoTypeID INT, Content TEXT COLLATE NOCASE, TypeName TEXT COLLATE NOCASE, CopiedFrom INT);
CREATE TABLE LanguageDependentInfoLink (ParentID INT, ChildID INT, SortNo INT, TypeName TEXT COLLATE NOCASE);
CREATE TABLE LanguageDependentInfoType (ID INT PRIMARY KEY ON CONFLICT IGNORE, Label TEXT COLLATE NOCASE, DialDefined INT);
CREATE TABLE PropertyTranslation (ParentTableID INT, ParentID INT, LanguageDependentInfoID INT, SortNo INT);
CREATE TABLE Article (ID INT, InternalIdentifier TEXT COLLATE NOCASE, TimeStamp DATETIME, Manufacturer TEXT COLLATE NOCASE, LastModified DATETIME);
CREATE TABLE _ArticleStatus (ArticleID INT, ArticleStatusID INT);
CREATE TABLE _DatabaseStatus (Property TEXT COLLATE NOCASE, Value TEXT COLLATE NOCASE);
CREATE TABLE _Logging (TimeStamp DATETIME, Action INT, ToolVersion TEXT COLLATE NOCASE, Manufacturer TEXT COLLATE NOCASE, Description TEXT COLLATE NOCASE);
CREATE TABLE LampData (ID INT, Load DOUBLE, Flux DOUBLE, ColorIndex INT, CorrectionFactor DOUBLE, LifeTime DOUBLE, CIELampTypeID INT, EmergencyBallastLumenFactor DOUBLE, Manufacturer TEXT COLLATE NOCASE, ILCOS TEXT COLLATE NOCASE, Voltage DOUBLE, Socket TEXT COLLATE NOCASE, ControlGearType TEXT COLLATE NOCASE, IsAbsolutePhotometry INT, Efficacy DOUBLE, IntegratedBallast INT, ZVEI TEXT COLLATE NOCASE, UtilityFrequency TEXT COLLATE NOCASE, RequiredBallast INT, BeamAngle DOUBLE, ColorTemp TEXT COLLATE NOCASE, IsHidden BIT, Shape INT, Length DOUBLE, Width DOUBLE, Height DOUBLE, EnergyLabel TEXT COLLATE NOCASE, CurrentType INT, LastModified DATETIME);
CREATE TABLE LampMF (ID INT, BurningTime DOUBLE, LumenMaintenanceFactor DOUBLE, SurvivalFactor DOUBLE);
CREATE TABLE LightEmittingObjMF (ID INT, MaintenanceInterval DOUBLE, MaintenanceFactorVeryClean DOUBLE, MaintenanceFactorClean DOUBLE, MaintenanceFactorNormal DOUBLE, MaintenanceFactorDirty DOUBLE);
CREATE TABLE PhotometryData (ID INT, PosX DOUBLE, PosY DOUBLE, PosZ DOUBLE, RotX DOUBLE, RotY DOUBLE, RotZ DOUBLE, LumDistTypeID INT, DimValue DOUBLE, Emergency BIT, CIELightEmittingObjTypeID INT, ParasiticPower DOUBLE, FluxCorrectionFactor DOUBLE, LampCanOverridePhotometry BIT, LampUpdateFlag INT, LDTInsertionSide INT);
CREATE TABLE Geometry (ID INT, GeometryTypeID INT, Shape2DID INT, Shape3DID INT, SizeX DOUBLE, SizeY DOUBLE, SizeZ DOUBLE, Color INT, IncludedInMeasurement BIT, Rotatable BIT);
CREATE TABLE GeometryModification (ID INT, Axis INT, MinAngle DOUBLE, MaxAngle DOUBLE, Step DOUBLE, DefaultAngle DOUBLE, BasicAngle DOUBLE, Displacement DOUBLE, MinDisplacement DOUBLE, MaxDisplacement DOUBLE);
CREATE TABLE GeometryHeightLightEmittingObject (ID INT, HeightC0 DOUBLE, HeightC90 DOUBLE, HeightC180 DOUBLE, HeightC270 DOUBLE);
CREATE TABLE MountingInformation (ID INT, DefaultDistance DOUBLE, MountingHeight DOUBLE, MountingTypeMappingID INT, DialDefined INT);
CREATE TABLE MountingTypeMapping (ID INT, DialDefined INT, DialuxID INT, LanguageDependentInfoID INT, RalnerenID INT DEFAULT 0);
CREATE TABLE Spectrum (ID INT, Label TEXT COLLATE NOCASE, Content TEXT COLLATE NOCASE, Type INT);
CREATE TABLE FileContent (ID INT, BinaryContent BLOB, CheckSum TEXT COLLATE NOCASE, FileCategory INT);
CREATE TABLE FileName (ID INT, Label TEXT COLLATE NOCASE, FileContentID INT);
CREATE TABLE HierarchyNode (NodeID INT, LanguageID INT, PreviousNodeID INT, HierarchyLevel INT, SortNo INT, NodePresentationTypeID INT);
CREATE TABLE AccessoryCombinations (ID INT, AccessoryNodeId INT, OrderNo INT);
CREATE TABLE AccessoryCombinationData (ID INT, HashValue TEXT COLLATE NOCASE);
CREATE TABLE ArticleAccessoryModifications (ArticleNodeId INT, AccessoryCombinationId INT, ModificationId INT);
CREATE TABLE LuminaireTypeInformation (ID INT, MountingType INT, GUIShapeID INT, LumDistType INT, Shape3D INT, Shape2D INT, DataItemPosY DOUBLE, LeoPosX DOUBLE, LeoPosY DOUBLE, LeoPosZ DOUBLE, DefaultDistanceID INT, MountingHeightID INT, DataItemTextXID INT, DataItemTextYID INT, DataItemTextZID INT, LeoTextXID INT, LeoTextYID INT, LeoTextZID INT, Picture INT, Comment TEXT COLLATE NOCASE);
CREATE TABLE GeometryValues (MountingType INT, Shape3D INT, Shape2D INT, DefaultDistanceEnabled BIT, MountingHeightEnabled BIT, DataItemWidthEnabled BIT, DataItemLengthEnabled BIT, DataItemHeightEnabled BIT, LeoWidthEnabled BIT, LeoLengthEnabled BIT, PictureSet INT, Recessed BIT);
CREATE TABLE Shape3D (ID INT, LanguageID INT, Label TEXT COLLATE NOCASE);
CREATE TABLE LuminairePictures (ID INT, BinaryContent BLOB);
CREATE TABLE LS_Attribute (AttributeID INT, AttributeGroupId INT, ReplicationId TEXT COLLATE NOCASE, InternalName TEXT COLLATE NOCASE, ParentId INT, AttributeType INT, DataMiningKeywords TEXT COLLATE NOCASE);
CREATE TABLE LS_AttributeGroup (AttributeGroupID INT, ReplicationId TEXT COLLATE NOCASE, InternalName TEXT COLLATE NOCASE);
CREATE TABLE LS_AttributeGroupText (AttributeGroupID INT, LanguageID INT, DisplayName TEXT COLLATE NOCASE);
CREATE TABLE LS_AttributeText (AttributeID INT, LanguageID INT, DisplayName TEXT COLLATE NOCASE);
CREATE TABLE LS_AttributeValues (ArticleNodeId INT, AttributeID INT, TextValue TEXT COLLATE NOCASE, MinValue DOUBLE, MaxValue DOUBLE, SingleValue DOUBLE, DataState INT, IsDataMined INT, DataMinerVersion INT);
CREATE TABLE LS_AttributeTemplate (TemplateId INT, Name TEXT COLLATE NOCASE);
CREATE TABLE LS_AttributeTemplateValues (TemplateId INT, AttributeID INT, TextValue TEXT COLLATE NOCASE, MinValue DOUBLE, MaxValue DOUBLE, SingleValue DOUBLE);
CREATE TABLE SearchTable (ID INT, ArticleNodeID INT, LanguageID INT);

-- The fixed nodes: 0 and 1 with the type labels that DBA.CheckDBStructure checks (NodeTypes.NotAssigned = 16,
-- Assigned = 17); 2 holds the templates (PresetNodeIDs.TEMPLATECOLLECTION), 3 modules, filters, groups and
-- LUMsearch applications (NodeTypes.RootNode = 3). IDs up to 10 are roots to the code, so 10 is taken too and
-- the first new node gets 11.
INSERT INTO Node (ID, NodeTypeID, NodeSubTypeID, Label) VALUES (0, 16, 0, 'NotAssigned');
INSERT INTO Node (ID, NodeTypeID, NodeSubTypeID, Label) VALUES (1, 17, 0, 'Assigned');
INSERT INTO Node (ID, NodeTypeID, NodeSubTypeID, Label) VALUES (2, 3, 0, 'Templates');
INSERT INTO Node (ID, NodeTypeID, NodeSubTypeID, Label) VALUES (3, 3, 0, 'Root');
INSERT INTO Node (ID, NodeTypeID, NodeSubTypeID, Label) VALUES (10, 3, 0, 'Reserved');

-- IncrementalDatabaseVersion: the structure version of DatabaseStructureUpdater; DBStructure: at least DBA.MinRequiredDBStructure.
INSERT INTO _DatabaseStatus (Property, Value) VALUES ('IncrementalDatabaseVersion', '12');
INSERT INTO _DatabaseStatus (Property, Value) VALUES ('DBStructure', '3.5.0.0');
