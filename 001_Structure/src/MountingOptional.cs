using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

namespace Structure
{
	/// <summary>
	/// A MountingOptional defines several possible mountings.
	/// </summary>
	[Serializable]
	public class MountingOptional : BasicObject
	{
		/// <summary>
		/// The setter stores the caller's list itself; a null list is accepted.
		/// </summary>
		List<Mounting> m_Mountings = new List<Mounting>();

		/// <summary>
		/// constructor
		/// </summary>
		public MountingOptional() 
		{
			// The node type is the general physical-object type; only the subtype marks it as
			// optional mounting.
			NodeType = (int)StructureEnums.StructureNodeTypes.PhysicalObject;
			NodeSubType = (int)StructureEnums.StructureNodeSubTypes.Mountingoptional;
		}

		/// <summary>
		/// list of mountings
		/// </summary>
		public List<Mounting> Mountings
		{
			get{ return m_Mountings; }
			set{ m_Mountings = value; }
		}
	}
}
