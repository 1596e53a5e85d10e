/*
 * Holds the descriptive and photometric data of one lamp as a serializable object derived from
 * BasicObject, and each property reads and writes its own private field without checks. CreateHash
 * turns a fixed subset of fields, plus the IDs of the attached maintenance factors, into an MD5
 * string, so changing any other property leaves the hash unchanged. Clone makes an independent
 * deep copy through a BinaryFormatter round trip, which is why both LampDataObj and LampMF carry
 * [Serializable]. LampMF is the maintenance record whose ID is all that the lamp's hash takes from
 * it.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;


using Dial.Security.Cryptography;

using Structure.Database;

namespace Structure
{
    /// <summary>
    /// Clone depends on [Serializable]. Every field, including those inherited from BasicObject and
    /// the LampMF list, is written to the stream, so any new field must itself be serializable or
    /// Clone fails.
    /// </summary>
    [Serializable]
    public class LampDataObj : BasicObject, System.ICloneable
    { 
        /// <summary>
        /// The correction factor and life time start at 1.0, while the other numeric fields start
        /// at 0, so a lamp built with either constructor carries these values until they are set.
        /// </summary>
        private double m_CorrectionFactor = 1.0;
        private double m_LifeTime = 1.0;
        private string m_SocketType = String.Empty;
        private string m_ControlGearType = String.Empty;
        private double m_Power = 0.0;
        private double m_Flux = 0.0;
        private int m_ColorIndex = 0;
        /// <summary>
        /// The list is created empty, so CreateHash can enumerate it without a null check, and only
        /// the ID of each entry enters the hash, in list order.
        /// </summary>
        private List<LampMF> m_MaintenanceFactors = new List<LampMF>();
        private int m_CIELampType = 0;
        private double m_EmergencyBallastLumenFactor = 0.0;
        /// <summary>
        /// The manufacturer is null by default, and C# string concatenation treats null as empty,
        /// so an unset manufacturer adds nothing to the hashed text.
        /// </summary>
        private string m_Manufacturer;
        private string m_ILCOS;
        private double m_Voltage = 0.0;
        private bool _isAbsolutePhotometry = false;
        private double m_Efficacy = 0.0;
        private int m_IntegratedBallast = 0;
        private string m_Zvei;
        private string m_UtilityFrequency;
        private int m_RequiredBallast = 0;
        private double m_BeamAngle = 0.0;
        private string m_ColorTemperature;
        private bool m_IsHidden = false;

        /// <summary>
        /// Shape is stored as a plain int and the sizes as doubles, with no unit or range enforced
        /// in this class.
        /// </summary>
        private int m_Shape = 0;
        private double m_Length = 0.0;
        private double m_Width = 0.0;
        private double m_Height = 0.0;
        private string m_EnergyLabel;
        private int m_CurrentType = 0;



        public string ControlGearType
        {
            get
            {
                return m_ControlGearType;
            }
            set
            {
                m_ControlGearType = value;
            }
        }

        public double Voltage
        {
            get
            {
                return m_Voltage;
            }
            set
            {
                m_Voltage = value;
            }
        }

        public string SocketType
        {
            get
            {
                return m_SocketType;
            }
            set
            {
                m_SocketType = value;
            }
        }

        public double Power
        {
            get
            {
                return m_Power;
            }
            set
            {
                m_Power = value;
            }
        }

        public double Flux
        {
            get
            {
                return m_Flux;
            }
            set
            {
                m_Flux = value;
            }
        }

        public int ColorIndex
        {
            get
            {
                return m_ColorIndex;
            }
            set
            {
                m_ColorIndex = value;
            }
        }

        public double CorrectionFactor
        {
            get
            {
                return m_CorrectionFactor;
            }
            set
            {
                m_CorrectionFactor = value;
            }
        }

        public double LifeTime
        {
            get
            {
                return m_LifeTime;
            }
            set
            {
                m_LifeTime = value;
            }
        }

        public int CIELampType
        {
            get
            {
                return m_CIELampType;
            }
            set
            {
                m_CIELampType = value;
            }
        }

        public double EmergencyBallastLumenFactor
        {
            get
            {
                return m_EmergencyBallastLumenFactor;
            }
            set
            {
                m_EmergencyBallastLumenFactor = value;
            }
        }

        public string Manufacturer
        {
            get
            {
                return m_Manufacturer;
            }
            set
            {
                m_Manufacturer = value;
            }
        }

        public string ILCOS
        {
            get
            {
                return m_ILCOS;
            }
            set
            {
                m_ILCOS = value;
            }
        }

        public bool IsAbsolutePhotometry
        {
            get
            {
                return _isAbsolutePhotometry;
            }
            set
            {
                _isAbsolutePhotometry = value;
            }
        }

        public double Efficacy
        {
            get
            {
                return m_Efficacy;
            }
            set
            {
                m_Efficacy = value;
            }
        }

        public int IntegratedBallast
        {
            get
            {
                return m_IntegratedBallast;
            }
            set
            {
                m_IntegratedBallast = value;
            }
        }
        

        public string Zvei
        {
            get
            {
                return m_Zvei;
            }
            set
            {
                m_Zvei = value;
            }
        }

       

        public string UtilityFrequency
        {
            get
            {
                return m_UtilityFrequency;
            }
            set
            {
                m_UtilityFrequency = value;
            }
        }


        public int RequiredBallast
        {
            get
            {
                return m_RequiredBallast;
            }
            set
            {
                m_RequiredBallast = value;
            }
        }

        public double BeamAngle
        {
            get
            {
                return m_BeamAngle;
            }
            set
            {
                m_BeamAngle = value;
            }
        }

        public string ColorTemperature
        {
            get
            {
                return m_ColorTemperature;
            }
            set
            {
                m_ColorTemperature = value;
            }
        }

        public bool IsHidden
        {
            get
            {
                return m_IsHidden;
            }
            set
            {
                m_IsHidden = value;
            }
        }

        public int Shape
        {
            get
            {
                return m_Shape;
            }
            set
            {
                m_Shape = value;
            }
        }

        public double Length
        {
            get
            {
                return m_Length;
            }
            set
            {
                m_Length = value;
            }
        }

        public double Width
        {
            get
            {
                return m_Width;
            }
            set
            {
                m_Width = value;
            }
        }

        public double Height
        {
            get
            {
                return m_Height;
            }
            set
            {
                m_Height = value;
            }
        }

        public string EnergyLabel
        {
            get
            {
                return m_EnergyLabel;
            }
            set
            {
                m_EnergyLabel = value;
            }
        }
        public int CurrentType
        {
            get
            {
                return m_CurrentType;
            }
            set
            {
                m_CurrentType = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public LampDataObj()
		{
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">objects ID</param>
        public LampDataObj(int id)
        {
            // m_ID is inherited from BasicObject, and the parameterless constructor leaves it at
            // whatever value BasicObject gives it.
            m_ID = id;
        }

        /// <summary>
        /// creates a Hash representing this object based on its lamp data and maintenance factors
        /// </summary>
        /// <returns></returns>
        public string CreateHash()
        {
            
          // The explicit ToString on m_Power makes the whole chain string concatenation from the
          // start; without it, m_ID + m_Power would be added as numbers. The values are joined
          // with no separator and formatted in the current culture. For example, ID 5, Power 36,
          // Flux 3350, ColorIndex 1 and CorrectionFactor 0.9 start the text as "536335010.9", and
          // the 0.9 becomes "0,9" under a comma-decimal culture.
          String myStr =  m_ID + m_Power .ToString ()+ 
            m_Flux + m_ColorIndex + m_CorrectionFactor + m_LifeTime+ 
            m_CIELampType + m_EmergencyBallastLumenFactor + m_Manufacturer;
          // Maintenance factors contribute only their IDs, appended in list order, so reordering
          // the list changes the hash, while editing a factor's burning time or factors does not.
          foreach (LampMF mf  in m_MaintenanceFactors)
          {
              myStr += mf.ID.ToString() ;
          }

          // The whole text is passed to MD5Hash.ComputeHash. Fields such as Voltage, SocketType,
          // BeamAngle or the dimensions are not part of it, so a lamp changed only in those keeps
          // the same hash.
          return MD5Hash.ComputeHash( myStr);
        }

        /// <summary>
        /// Creates a Copy of this object
        /// </summary>
        /// <returns>Cloned Object</returns>
        public object Clone()
        {
            // Serializes the whole object graph into memory and reads it back, giving a new
            // LampDataObj with its own maintenance factor list and its own LampMF instances; the
            // caller must cast the returned object.
            MemoryStream mStream = new MemoryStream();
            BinaryFormatter bFormatter = new BinaryFormatter();
            bFormatter.Serialize(mStream, this);
            // The rewind is required because after Serialize the stream sits at its end, and
            // Deserialize would find no data there and fail.
            mStream.Position = 0;
            object returnObj = bFormatter.Deserialize(mStream);
            mStream.Close();

            return returnObj;
        }

    }//...LampDataObj


    /// <summary>
    /// Lamp Maintanence Factor conatiner that stores Maintance Factor for a specific lamp
    /// </summary>
    [Serializable]
    public class LampMF  
    {
        /// <summary>
        /// The ID defaults to -1 when no ID is given, and the owning lamp's CreateHash uses this
        /// value as the factor's identity.
        /// </summary>
        private int m_ID = -1;
        private double m_BurningTime = 0.0;
        private double m_LumenMaintenanceFactor = 0.0;
        private double m_SurvivalFactor = 0.0;
       
        /// <summary>
        /// ID in LampMF table
        /// </summary>
        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        /// <summary>
        /// Burning time in hours whenever the lamp needs to be replaced
        /// </summary>
        public double BurningTime
        {
            get { return m_BurningTime; }
            set { m_BurningTime = value; }
        }

        /// <summary>
        /// Lumen Maintenance Factor
        /// </summary>
        public double LumenMaintenanceFactor
        {
            get { return m_LumenMaintenanceFactor; }
            set { m_LumenMaintenanceFactor = value; }
        }

        /// <summary>
        /// Survival Factor
        /// </summary>
        public double SurvivalFactor
        {
            get { return m_SurvivalFactor; }
            set { m_SurvivalFactor = value; }
        }
               

        /// <summary>
        /// Constructor
        /// </summary>
        public LampMF()
        { }

        public LampMF(int id)
        {
            m_ID = id;
        }

        /// <summary>
        /// The arguments are taken in the order id, burning time, lumen maintenance factor and
        /// survival factor, and no range checks are made.
        /// </summary>
        public LampMF(int id, double burningTime, double lumenMF, double survivalFactor)
        {
            m_ID = id;
            m_BurningTime = burningTime;
            m_LumenMaintenanceFactor = lumenMF;
            m_SurvivalFactor = survivalFactor;
        }

    }//..._LampMF   

}
