/*
 * Serializable holder for the outcome of one check: a pass/fail Result, a name, details, a
 * message, suggestions, an untyped extra value and the tree nodes that were found wrong.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Structure
{
    [Serializable]
    public class CheckInfo
    {
        public CheckInfo()
        {}

        private bool m_Result;
        public bool Result
        {
            get { return m_Result; }
            set { m_Result = value; }
        }

        private string m_Name;
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        private string m_Details;
        public string Details
        {
            get { return m_Details; }
            set { m_Details = value; }
        }

        private string m_Message;
        public string Message
        {
            get { return m_Message; }
            set { m_Message = value; }
        }

        private string m_Suggestions;
        public string Suggestions
        {
            get { return m_Suggestions; }
            set { m_Suggestions = value; }
        }

        /// <summary>
        /// Typed as object, so any value stored here must itself be serializable for a CheckInfo to
        /// serialize.
        /// </summary>
        private object m_AdditionalInfo;
        public object AdditionalInfo
        {
            get { return m_AdditionalInfo; }
            set { m_AdditionalInfo = value; }
        }
      
        /// <summary>
        /// A public field created empty with each instance, so callers can add nodes without a null
        /// check.
        /// </summary>
        public List<TreeNode> IncorrectNodes = new List<TreeNode>();
    }
}
