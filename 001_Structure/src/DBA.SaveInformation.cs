/*
 * Inserts rows into the LampMF, Information, LanguageDependentInfo, Spectrum and LampData tables,
 * and deletes rows from Spectrum and from the node link tables. Every method follows the same
 * pattern. It fills a fresh OleDatabaseCommandParameterCollection with named, typed parameters. It
 * then writes SQL whose [Name:] placeholders refer to those parameter names. Both go to
 * ExecuteDBNonQuery with a transaction flag, and the integer that call returns is compared with 1,
 * so the save methods report success only when exactly one row was written. Apart from
 * ExecuteDBNonQuery, the methods share only the DBA instance's DBMSType, which picks the SQL
 * dialect for the NodeLink deletes.
 */
using System;
using System.Data.OleDb;

using Dial.Data.OleDatabases;

namespace Structure
{
    public partial class DBA
    {
        /// <summary>
        /// Inserts one LampMF row and returns true only if exactly one row was affected.
        /// Placeholders refer to parameter names, not column names, so [LumenMF:] binds the
        /// parameter named LumenMF even though the column is LumenMaintenanceFactor. The
        /// transaction flag is always true here, unlike SaveInformation and SaveSpectrum, which let
        /// the caller choose.
        /// </summary>
        public bool SaveLampMF(LampMF lampMF)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

            OleDatabaseCommandParameter ID = new OleDatabaseCommandParameter("ID", OleDbType.Integer, lampMF.ID);
            OleDatabaseCommandParameter BurningTime = new OleDatabaseCommandParameter("BurningTime", OleDbType.Double, lampMF.BurningTime);
            OleDatabaseCommandParameter LumenMaintenanceFactor = new OleDatabaseCommandParameter("LumenMF", OleDbType.Double, lampMF.LumenMaintenanceFactor);
            OleDatabaseCommandParameter SurvivalFactor = new OleDatabaseCommandParameter("SurvivalFactor", OleDbType.Double, lampMF.SurvivalFactor);

            commandParameters.Add(ID);
            commandParameters.Add(BurningTime);
            commandParameters.Add(LumenMaintenanceFactor);
            commandParameters.Add(SurvivalFactor);

            if (this.ExecuteDBNonQuery("INSERT INTO LampMF (ID, BurningTime, LumenMaintenanceFactor, SurvivalFactor) VALUES ([ID:], [BurningTime:], [LumenMF:], [SurvivalFactor:])", commandParameters, true) == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Inserts one Information row. The transaction argument is passed straight through to
        /// ExecuteDBNonQuery, so the caller decides how this insert relates to other writes. The
        /// row carries both the text Content and a Double NumericContent.
        /// </summary>
        public bool SaveInformation(Information info, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

            OleDatabaseCommandParameter ID = new OleDatabaseCommandParameter("ID", OleDbType.Integer, info.ID);
            OleDatabaseCommandParameter Content = new OleDatabaseCommandParameter("Content", OleDbType.VarWChar, info.Content);
            OleDatabaseCommandParameter NumericContent = new OleDatabaseCommandParameter("NumericContent", OleDbType.Double, info.NumericContent);
            OleDatabaseCommandParameter InformationTypeID = new OleDatabaseCommandParameter("InformationTypeID", OleDbType.Integer, info.InformationTypeID);
            OleDatabaseCommandParameter DialDefined = new OleDatabaseCommandParameter("DialDefined", OleDbType.Integer, info.DialDefined);

            commandParameters.Add(ID);
            commandParameters.Add(Content);
            commandParameters.Add(NumericContent);
            commandParameters.Add(InformationTypeID);
            commandParameters.Add(DialDefined);

            string commandText = "INSERT INTO Information (ID, Content, NumericContent, InformationTypeID, DialDefined) VALUES ([ID:], [Content:], [NumericContent:], [InformationTypeID:], [DialDefined:])";
            // A count of 0 (nothing inserted) or anything above 1 gives false; there is no
            // exception path of its own here.
            if (this.ExecuteDBNonQuery(commandText, commandParameters, transaction) == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Inserts the row for info.LangID. When that succeeded and SaveTranslations is set, it
        /// inserts one further row per entry in Translations. All rows share info.ID,
        /// InformationTypeID and DialDefined and differ only in Content and LanguageID. The
        /// returned value reflects the first insert alone.
        /// </summary>
        public bool SaveLanguageDependentInformation(LanguageDependentInformation info)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

            OleDatabaseCommandParameter ID = new OleDatabaseCommandParameter("ID", OleDbType.Integer, info.ID);
            OleDatabaseCommandParameter Content = new OleDatabaseCommandParameter("Content", OleDbType.VarWChar, info.Content);
            // The parameter is named InformationTypeID but fills the LanguageDependentInfoTypeID
            // column; the placeholder in the SQL must use the parameter name.
            OleDatabaseCommandParameter InformationTypeID = new OleDatabaseCommandParameter("InformationTypeID", OleDbType.Integer, info.InformationTypeID);
            OleDatabaseCommandParameter DialDefined = new OleDatabaseCommandParameter("DialDefined", OleDbType.Integer, info.DialDefined);
            OleDatabaseCommandParameter LangID = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, info.LangID);

            commandParameters.Add(ID);
            commandParameters.Add(Content);
            commandParameters.Add(InformationTypeID);
            commandParameters.Add(DialDefined);
            commandParameters.Add(LangID);

            bool success = this.ExecuteDBNonQuery("INSERT INTO LanguageDependentInfo (ID, Content, LanguageDependentInfoTypeID, DialDefined, LanguageID ) VALUES ([ID:], [Content:], [InformationTypeID:], [DialDefined:], [LangID:])", commandParameters, true) == 1;

            // Translations are written only after the primary row went in; if it failed, none are
            // attempted. Example: ID 7, LangID 1 and Translations {2: "a", 3: "b"} give three
            // rows, all with ID 7, with LanguageID 1, 2 and 3. A Translations key equal to LangID
            // produces a second row with the same ID and LanguageID.
            if (success && info.SaveTranslations)
            {
                foreach (int langID in info.Translations.Keys)
                {
                    // A new collection per key keeps each insert's parameters separate, so the
                    // Content and LangID of one translation cannot carry over to the next.
                    OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParametersTrans = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

                    OleDatabaseCommandParameter IDTrans = new OleDatabaseCommandParameter("ID", OleDbType.Integer, info.ID);
                    OleDatabaseCommandParameter ContentTrans = new OleDatabaseCommandParameter("Content", OleDbType.VarWChar, info.Translations[langID]);
                    OleDatabaseCommandParameter InformationTypeIDTrans = new OleDatabaseCommandParameter("InformationTypeID", OleDbType.Integer, info.InformationTypeID);
                    OleDatabaseCommandParameter DialDefinedTrans = new OleDatabaseCommandParameter("DialDefined", OleDbType.Integer, info.DialDefined);
                    OleDatabaseCommandParameter LangIDTrans = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);

                    commandParametersTrans.Add(IDTrans);
                    commandParametersTrans.Add(ContentTrans);
                    commandParametersTrans.Add(InformationTypeIDTrans);
                    commandParametersTrans.Add(DialDefinedTrans);
                    commandParametersTrans.Add(LangIDTrans);

                    // The affected-row count is discarded: a failed translation insert neither
                    // stops the loop nor changes the value returned.
                    this.ExecuteDBNonQuery("INSERT INTO LanguageDependentInfo (ID, Content, LanguageDependentInfoTypeID, DialDefined, LanguageID ) VALUES ([ID:], [Content:], [InformationTypeID:], [DialDefined:], [LangID:])", commandParametersTrans, true);
                }
            }

            return success;
        }

        /// <summary>
        /// Inserts one Spectrum row and returns false unless exactly one row was affected. The ID
        /// value travels in a parameter named SpectrumID, which is the name the [SpectrumID:]
        /// placeholder has to match.
        /// </summary>
        public bool SaveSpectrum(Spectrum spec, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

            OleDatabaseCommandParameter ID = new OleDatabaseCommandParameter("SpectrumID", OleDbType.Integer, spec.ID);
            OleDatabaseCommandParameter Label = new OleDatabaseCommandParameter("Label", OleDbType.VarWChar, spec.Label);
            OleDatabaseCommandParameter Content = new OleDatabaseCommandParameter("Content", OleDbType.VarWChar, spec.Content);
            OleDatabaseCommandParameter Type = new OleDatabaseCommandParameter("Type", OleDbType.Integer, spec.Type);

            commandParameters.Add(ID);
            commandParameters.Add(Label);
            commandParameters.Add(Content);
            commandParameters.Add(Type);

            // [Label] and [Type] have no trailing colon, so they are bracket-quoted column names,
            // not placeholders; brackets quote identifiers in both Access SQL and SQL Server.
            string commandText = "INSERT INTO Spectrum (ID, [Label], Content, [Type]) VALUES ([SpectrumID:], [Label:], [Content:], [Type:])";

            if (ExecuteDBNonQuery(commandText, commandParameters, transaction) != 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Deletes the Spectrum row with the given ID. The affected-row count is ignored, so an ID
        /// that matches nothing goes through without any signal to the caller.
        /// </summary>
        public void DeleteSpectrum(int spectrumID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

            OleDatabaseCommandParameter SpectrumID = new OleDatabaseCommandParameter("SpectrumID", OleDbType.Integer, spectrumID);

            commandParameters.Add(SpectrumID);

            string commandText = "DELETE FROM Spectrum WHERE ID=[SpectrumID:]";

            this.ExecuteDBNonQuery(commandText, commandParameters, transaction);
        }

        /// <summary>
        /// Removes every NodeLink row from the given parent to children whose Node row has both the
        /// given type and the given subtype; the parent's other links stay. Both Node joins are
        /// inner joins, so only links whose ParentID and ChildID exist in Node are matched. Zero
        /// matches is not an error, since the count is not checked.
        /// </summary>
        public void DeleteNodeLinkByChildNodeType(int parentNodeID, int childNodeType, int childNodeSubType, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

            // The default text uses the Access/Jet form: DELETE NodeLink.* over nested,
            // parenthesised INNER JOINs.
            string commandText = @"DELETE NodeLink.*
            FROM (Node AS ParentNode INNER JOIN NodeLink ON ParentNode.ID = NodeLink.ParentID) INNER JOIN Node AS ChildNode ON NodeLink.ChildID = ChildNode.ID
            WHERE ChildNode.NodeTypeID=[NodeTypeID:] AND ChildNode.NodeSubTypeID=[NodeSubTypeID:] AND ParentNode.ID=[ParentNodeID:]";

            // SQL Server does not accept DELETE table.*, so for it the same filter is written as
            // DELETE NodeLink FROM several tables, with the join conditions moved into WHERE. Both
            // texts use the same placeholders, so the parameters built below serve either one.
            if (DBMSType == StructureEnums.DatabaseTypes.MsSqlServer)
            {
                commandText = @"DELETE NodeLink
                FROM NodeLink, Node AS ParentNode, Node AS ChildNode
                WHERE ParentNode.ID = NodeLink.ParentID AND NodeLink.ChildID = ChildNode.ID AND
                ChildNode.NodeTypeID=[NodeTypeID:] AND ChildNode.NodeSubTypeID=[NodeSubTypeID:] AND ParentNode.ID=[ParentNodeID:]";
            }

            OleDatabaseCommandParameter NodeTypeID = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, childNodeType);
            OleDatabaseCommandParameter NodeSubTypeID = new OleDatabaseCommandParameter("NodeSubTypeID", OleDbType.Integer, childNodeSubType);
            OleDatabaseCommandParameter ParentNodeID = new OleDatabaseCommandParameter("ParentNodeID", OleDbType.Integer, parentNodeID);

            commandParameters.Add(NodeTypeID);
            commandParameters.Add(NodeSubTypeID);
            commandParameters.Add(ParentNodeID);

            this.ExecuteDBNonQuery(commandText, commandParameters, transaction);
        }

        /// <summary>
        /// Same deletion as the overload above but without the subtype condition, so links to
        /// children of the given type are removed whatever their NodeSubTypeID.
        /// </summary>
        public void DeleteNodeLinkByChildNodeType(int parentNodeID, int childNodeType, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

            string commandText = @"DELETE NodeLink.*
            FROM (Node AS ParentNode INNER JOIN NodeLink ON ParentNode.ID = NodeLink.ParentID) INNER JOIN Node AS ChildNode ON NodeLink.ChildID = ChildNode.ID
            WHERE ChildNode.NodeTypeID=[NodeTypeID:] AND ParentNode.ID=[ParentNodeID:]";

            if (DBMSType == StructureEnums.DatabaseTypes.MsSqlServer)
            {
                commandText = @"DELETE NodeLink
                FROM NodeLink, Node AS ParentNode, Node AS ChildNode
                WHERE ParentNode.ID = NodeLink.ParentID AND NodeLink.ChildID = ChildNode.ID AND
                ChildNode.NodeTypeID=[NodeTypeID:] AND ParentNode.ID=[ParentNodeID:]";
            }

            OleDatabaseCommandParameter NodeTypeID = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, childNodeType);
            OleDatabaseCommandParameter ParentNodeID = new OleDatabaseCommandParameter("ParentNodeID", OleDbType.Integer, parentNodeID);

            commandParameters.Add(NodeTypeID);
            commandParameters.Add(ParentNodeID);

            this.ExecuteDBNonQuery(commandText, commandParameters, transaction);
        }

        /// <summary>
        /// Deletes one link between a Node parent and a child, choosing the link table from
        /// childTable. A parent table other than Node throws before any SQL runs. Any affected
        /// count other than 1 throws a plain Exception. A missing link (0) raises, and so do
        /// duplicate rows (2 or more); in the duplicate case those rows have already been deleted
        /// when the exception is raised.
        /// </summary>
        public void DeleteLink(int parentID, StructureEnums.TableNames parentTable, int childID, StructureEnums.TableNames childTable, bool transaction)
        {
            if (parentTable != StructureEnums.TableNames.Node) 
            {
                throw new Exception("Invalid parent table.");
            }
            string commandText;
            // The enum's integer value identifies the child table inside the shared Link table;
            // only the default branch uses it.
            int childTableName = (int)childTable;
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            switch (childTable)
            {
                // Information, LanguageDependentInfo and Node children each have their own link
                // table, so only parent and child IDs are needed to find the row.
                case StructureEnums.TableNames.Information:
                    {
                        commandText = "DELETE FROM InformationLink WHERE ParentID=[ParentID:] AND ChildID=[ChildID:]";
                        OleDatabaseCommandParameter ParentID = new OleDatabaseCommandParameter("ParentID", OleDbType.Integer, parentID);
                        OleDatabaseCommandParameter ChildID = new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, childID);
                        commandParameters.Add(ParentID);
                        commandParameters.Add(ChildID);
                        break;
                    }
                case StructureEnums.TableNames.LanguageDependentInfo:
                    {
                        commandText = "DELETE FROM LanguageDependentInfoLink WHERE ParentID=[ParentID:] AND ChildID=[ChildID:]";
                        OleDatabaseCommandParameter ParentID = new OleDatabaseCommandParameter("ParentID", OleDbType.Integer, parentID);
                        OleDatabaseCommandParameter ChildID = new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, childID);
                        commandParameters.Add(ParentID);
                        commandParameters.Add(ChildID);
                        break;
                    }
                case StructureEnums.TableNames.Node:
                    {
                        commandText = "DELETE FROM NodeLink WHERE ParentID=[ParentID:] AND ChildID=[ChildID:]";
                        OleDatabaseCommandParameter ParentID = new OleDatabaseCommandParameter("ParentID", OleDbType.Integer, parentID);
                        OleDatabaseCommandParameter ChildID = new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, childID);
                        commandParameters.Add(ParentID);
                        commandParameters.Add(ChildID);
                        break;
                    }
                // Child tables without a dedicated link table share Link, so ChildTableNameID
                // joins the filter. This keeps links to different tables that happen to have equal
                // IDs apart. Example: parent 10 and child 20 delete only the Link row whose
                // ChildTableNameID equals (int)childTable, not a row with parent 10 and child 20
                // that points at another table.
                default:
                    {
                        commandText = "DELETE FROM Link WHERE ChildTableNameID=[ChildTableNameID:] AND ParentID=[ParentID:] AND ChildID=[ChildID:]";
                        OleDatabaseCommandParameter ChildTableName = new OleDatabaseCommandParameter("ChildTableNameID", OleDbType.Integer, childTableName);
                        OleDatabaseCommandParameter ParentID = new OleDatabaseCommandParameter("ParentID", OleDbType.Integer, parentID);
                        OleDatabaseCommandParameter ChildID = new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, childID);
                        commandParameters.Add(ChildTableName);
                        commandParameters.Add(ParentID);
                        commandParameters.Add(ChildID);
                        break;
                    }
            }

            if (this.ExecuteDBNonQuery(commandText, commandParameters, transaction) != 1)
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// Inserts one LampData row with 29 columns, always with the transaction flag set, and
        /// returns true only if exactly one row was written. Null string properties are replaced
        /// with String.Empty first, so every VarWChar parameter gets a non-null value. The Power
        /// property is stored in the Load column.
        /// </summary>
        public bool SaveLampData(LampDataObj lampData)
        {
            string controlGearType = lampData.ControlGearType == null ? String.Empty : lampData.ControlGearType;
            string socketType = lampData.SocketType == null ? String.Empty : lampData.SocketType;
            string manufacturer = lampData.Manufacturer == null ? String.Empty : lampData.Manufacturer;
            string ilcos = lampData.ILCOS == null ? String.Empty : lampData.ILCOS;
            string zvei = lampData.Zvei == null ? String.Empty : lampData.Zvei;
            // Integer fields are copied unchanged; only the string fields go through the null
            // check.
            int integratedBallast = lampData.IntegratedBallast;
            int requiredBallast = lampData.RequiredBallast;
            int shape = lampData.Shape;
            string energyLabel = lampData.EnergyLabel == null ? String.Empty : lampData.EnergyLabel;
            string colorTemperature = lampData.ColorTemperature == null ? String.Empty : lampData.ColorTemperature;
            int currentType = lampData.CurrentType;
            string utilityFrequency = lampData.UtilityFrequency == null ? String.Empty : lampData.UtilityFrequency;

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

            commandParameters.Add(new OleDatabaseCommandParameter("ID", OleDbType.Integer, lampData.ID));
            commandParameters.Add(new OleDatabaseCommandParameter("Load", OleDbType.Double, lampData.Power));
            commandParameters.Add(new OleDatabaseCommandParameter("Flux", OleDbType.Double, lampData.Flux));
            commandParameters.Add(new OleDatabaseCommandParameter("ColorIndex", OleDbType.Integer, lampData.ColorIndex));
            commandParameters.Add(new OleDatabaseCommandParameter("CorrectionFactor", OleDbType.Double, lampData.CorrectionFactor));
            commandParameters.Add(new OleDatabaseCommandParameter("LifeTime", OleDbType.Double, lampData.LifeTime));
            commandParameters.Add(new OleDatabaseCommandParameter("CIELampTypeID", OleDbType.Integer, lampData.CIELampType));
            commandParameters.Add(new OleDatabaseCommandParameter("EmergencyBallastLumenFactor", OleDbType.Double, lampData.EmergencyBallastLumenFactor));
            commandParameters.Add(new OleDatabaseCommandParameter("Manufacturer", OleDbType.VarWChar, manufacturer));
            commandParameters.Add(new OleDatabaseCommandParameter("ILCOS", OleDbType.VarWChar, ilcos));
            commandParameters.Add(new OleDatabaseCommandParameter("Voltage", OleDbType.Double, lampData.Voltage));
            commandParameters.Add(new OleDatabaseCommandParameter("Socket", OleDbType.VarWChar, socketType));
            commandParameters.Add(new OleDatabaseCommandParameter("ControlGearType", OleDbType.VarWChar, controlGearType));
            // LastModified does not come from lampData. It is the current local time, turned into
            // text by DateTime.ToString, which follows the current culture, and then bound with
            // type DBTimeStamp.
            commandParameters.Add(new OleDatabaseCommandParameter("LastModified", OleDbType.DBTimeStamp, DateTime.Now.ToString()));
            // IsAbsolutePhotometry is converted to 1 or 0 for an Integer parameter, whereas
            // IsHidden is passed as a bool with type Boolean.
            commandParameters.Add(new OleDatabaseCommandParameter("IsAbsolutePhotometry", OleDbType.Integer, lampData.IsAbsolutePhotometry ? 1 : 0));
            commandParameters.Add(new OleDatabaseCommandParameter("Efficacy", OleDbType.Double, lampData.Efficacy));
            commandParameters.Add(new OleDatabaseCommandParameter("IntegratedBallast", OleDbType.Integer, integratedBallast));
            commandParameters.Add(new OleDatabaseCommandParameter("ZVEI", OleDbType.VarWChar, zvei));
            commandParameters.Add(new OleDatabaseCommandParameter("UtilityFrequency", OleDbType.VarWChar, utilityFrequency));
            commandParameters.Add(new OleDatabaseCommandParameter("RequiredBallast", OleDbType.Integer, requiredBallast));
            commandParameters.Add(new OleDatabaseCommandParameter("BeamAngle", OleDbType.Double, lampData.BeamAngle));
            commandParameters.Add(new OleDatabaseCommandParameter("ColorTemp", OleDbType.VarWChar, colorTemperature));
            commandParameters.Add(new OleDatabaseCommandParameter("IsHidden", OleDbType.Boolean, lampData.IsHidden));
            commandParameters.Add(new OleDatabaseCommandParameter("Shape", OleDbType.Integer, shape));
            commandParameters.Add(new OleDatabaseCommandParameter("Length", OleDbType.Double, lampData.Length));
            commandParameters.Add(new OleDatabaseCommandParameter("Width", OleDbType.Double, lampData.Width));
            commandParameters.Add(new OleDatabaseCommandParameter("Height", OleDbType.Double, lampData.Height));
            commandParameters.Add(new OleDatabaseCommandParameter("EnergyLabel", OleDbType.VarWChar, energyLabel));
            commandParameters.Add(new OleDatabaseCommandParameter("CurrentType", OleDbType.Integer, currentType));

            // The column list, the placeholder list and the parameters must stay in step. Adding a
            // field takes a column, a [Name:] placeholder and a parameter with that same Name.
            bool success = ExecuteDBNonQuery("INSERT INTO LampData (ID, Load, Flux, ColorIndex, CorrectionFactor, LifeTime, CIELampTypeID, EmergencyBallastLumenFactor, Manufacturer, ILCOS, Voltage, Socket, ControlGearType, LastModified, IsAbsolutePhotometry, Efficacy, IntegratedBallast, ZVEI, UtilityFrequency, RequiredBallast, BeamAngle, ColorTemp, IsHidden, Shape, Length, Width, Height, EnergyLabel, CurrentType) VALUES ([ID:], [Load:], [Flux:], [ColorIndex:], [CorrectionFactor:], [LifeTime:], [CIELampTypeID:], [EmergencyBallastLumenFactor:], [Manufacturer:], [ILCOS:], [Voltage:], [Socket:], [ControlGearType:], [LastModified:], [IsAbsolutePhotometry:], [Efficacy:], [IntegratedBallast:], [ZVEI:], [UtilityFrequency:], [RequiredBallast:], [BeamAngle:], [ColorTemp:], [IsHidden:], [Shape:], [Length:], [Width:], [Height:], [EnergyLabel:], [CurrentType:])", commandParameters, true) == 1;

            return success;
        }
    }
}
