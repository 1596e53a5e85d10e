using System;
using System.IO;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using Dial.Data.OleDatabases;

namespace Structure
{
	/// <summary>
	/// A Modification describes an Info-Object, that modifies a Luminaire. 
	/// </summary>
	[Serializable]
	public class Modification : BasicFilesObject, ICloneable
	{
		/// <summary>
		/// constructor sets type and subtype
		/// </summary>
		public Modification()
		{
			// Type and subtype identify the node when it is stored; changing them changes how it
			// is classified.
			NodeType = (int)StructureEnums.StructureNodeTypes.Modification;
			NodeSubType = (int)StructureEnums.StructureNodeSubTypes.Modification;
		}

		/// <summary>
		/// ReferenceNodeId is the Id of a node, which is replaced, when the Modification object gets applied to a node
		/// </summary>
		public int ReferenceNodeId
		{
			// Defaults to -1 when no value is set, so no node matches unless an ID of -1 exists.
			get{ return (int)GetDialDefinedInfoValue(StructureEnums.InfoTypes.ReferenceNodeId, -1); }
			set{ SetDialDefinedInfoValue(StructureEnums.InfoTypes.ReferenceNodeId, value); }
		}

		/// the photometry files are defined to be incomplete,
		/// thus requiring their values to be scaled to fit a
		/// photometry file as suggested in the interface description
		/// for classification D.
		public bool PhotometryIncomplete
		{
			get{ return ((int)GetDialDefinedInfoValue(StructureEnums.InfoTypes.PhotometryIncomplete, 0) != 0); }
			set{ SetDialDefinedInfoValue(StructureEnums.InfoTypes.PhotometryIncomplete, (value)?1:0); }
		}

		/// a lamps spectrum file modifies the lamps original spectrum
		public bool ApplyFilterSpectrum
		{
			get { return ((int)GetDialDefinedInfoValue(StructureEnums.InfoTypes.ApplyFilterSpectrum, 0) != 0); }
			set { SetDialDefinedInfoValue(StructureEnums.InfoTypes.ApplyFilterSpectrum, (value)?1:0); }
		}

		// <summary>
		// Replaces files of a node object with files from obj.
		// </summary>
		// <param name="obj"></param>
		private void ModifyFilesObject(BasicFilesObject obj)
		{
			// Files match on language, category, subtype and internal name. Matches replace the
			// target entries; files with no match are appended.
			for (int j = 0; j < m_Files.Count; j++)
			{
				bool replaced = false;
				for (int i = 0; i < obj.Files.Count; i++)
				{
					if (m_Files[j].LanguageID == obj.Files[i].LanguageID && m_Files[j].FileCategory == obj.Files[i].FileCategory
						&& m_Files[j].NodeSubType == obj.Files[i].NodeSubType && m_Files[j].InternalName == obj.Files[i].InternalName)
					{
						// The same File instance is shared afterwards, not copied.
						obj.Files[i] = m_Files[j];
						replaced = true;
					}
				}
				if (!replaced)
					obj.Files.Add(m_Files[j]);
			}
		}

		// <summary>
		// Replaces infos and files of a node object with infos and files from obj.
		// </summary>
		// <param name="obj"></param>
		internal void ModifyObject(BasicObject obj)
		{
			if (obj is BasicFilesObject)
				ModifyFilesObject((BasicFilesObject)obj);
			// Infos whose type is not on the target already are not added.
			for (int j = 0; j < m_Infos.Count; j++)
			{
				for (int i = 0; i < obj.Infos.Count; i++)
				{
					if (m_Infos[j].DialDefined == obj.Infos[i].DialDefined && m_Infos[j].InformationTypeID == obj.Infos[i].InformationTypeID)
					{
						obj.Infos[i] = m_Infos[j];
					}
				}
			}
			for (int j = 0; j < m_LangDepInfos.Count; j++)
			{
				for (int i = 0; i < obj.LangDepInfos.Count; i++)
				{
					if (m_LangDepInfos[j].DialDefined == obj.LangDepInfos[i].DialDefined && m_LangDepInfos[j].InformationTypeID == obj.LangDepInfos[i].InformationTypeID)
					{
						obj.LangDepInfos[i] = m_LangDepInfos[j];
					}
				}
			}
		}

		// <summary>
		// Searches recursively for the node specified by ReferenceNodeId and calls ModifyObject for this node.
		// </summary>
		// <param name="node"></param>
		// <returns></returns>
		private bool ModifySubNodes(BasicObject node)
		{
			// Depth-first search; it stops at the first match, so only one node is modified.
			ArrayList Nodes = node.GetSubNodes();
			foreach (BasicObject subObj in Nodes)
			{
				if (ReferenceNodeId == subObj.ID)
				{
					ModifyObject(subObj);
					return true;
				}
				if (ModifySubNodes(subObj))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Searches for the node-id matching ReferenceNodeId and replaces the
		/// information of this node with the ones from the Modification-object.
		/// </summary>
		/// <param name="article"></param>
		public void ModifyArticle(Article article)
		{
			// The article itself is checked before its sub-nodes.
			if (ReferenceNodeId == article.ID)
			{
				ModifyObject(article);
				return;
			}
			ModifySubNodes(article);
		}

		/// <summary>
		/// IClonable Implementation
		/// </summary>
		public object Clone()
		{
			// A deep copy through serialization; every referenced object must be [Serializable].
			MemoryStream stream = new MemoryStream();
			BinaryFormatter formatter = new BinaryFormatter();

			// serialize the object using the binary serializer 
			// and write the serialized object in the memory stream
			formatter.Serialize(stream, this);
                        
			stream.Position = 0;
			object clonedObj = formatter.Deserialize(stream);
			stream.Close();
			return clonedObj;
		}
	}
}
