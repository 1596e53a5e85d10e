using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Structure
{
	/// <summary>
	/// NumericUpDownSave ist ein NumericUpDown, 
	/// 1. das eine Rotation zu Minimum/Maximum ermöglicht, 
	/// 2. das den Defaultwert im tiefen Bereich von Minimum..Maximum hält. Der Default-Wert ist lesbar/Schreibbar,
	/// 3. das bzgl. des Kommas Punkt oder Komma-Punkt-formatiert ist (abhängig von der KultureInfo),
	/// 4. Getter/Setter
	///		- Min, Max garantiert die Einhaltung der Grenzen bzw. das Vorgehen in der Ober- oder Unterfläche
	///		- DefaultValue hält immer einen Wert in den gültigem Grenzen
	/// 
	/// Vorteile: 
	///		- Die beiden Komponenten anstandslos unter dem BIDI-deutschen-System genutzt.
	///		- UpDown-Verhalten in Form von Rotation/DefaultValue auf Over-/Underflow an die Oberfläche delegierbar und somit Projekt-konform zu realisieren.
	/// </summary>
	public class NumericUpDownSave : System.Windows.Forms.NumericUpDown
	{
        /// <summary>
        /// Saturation is the default, so out-of-range values are clamped unless the mode is
        /// changed.
        /// </summary>
        private UpDownType m_UpDownType = UpDownType.Saturation;
		private decimal m_DefaultValue = 0;
		public new decimal Value
		{
			get{ return base.Value; }
			set
			{
				if (UpDownType == UpDownType.Saturation)
				{
					if (value <= base.Maximum && value >= base.Minimum)
						base.Value = value;
					else if (value > base.Maximum)
						base.Value = base.Maximum;
					else 
						base.Value = base.Minimum;
				}
				else if (UpDownType == UpDownType.Rotation)
				{
					if (value <= base.Maximum && value >= base.Minimum)
						base.Value = value;
					else
					{
						decimal Diff = base.Maximum - base.Minimum;
						if (value < base.Minimum)
						{
							decimal number = base.Minimum - value;
							// Wraps by whole ranges, for example with 0..10 and -3: 3/10 rounds up
							// to 1, giving -3 + 10 = 7. If Minimum equals Maximum, this divides by
							// zero.
							base.Value = value + System.Math.Ceiling(number / Diff) * Diff;
						}
						if (value > base.Maximum)
						{
							decimal number = value - base.Maximum;							
							base.Value = value - System.Math.Ceiling(number / Diff) * Diff;
						}
					}
				}
                else if (UpDownType == UpDownType.UseDefaultValue)
                {
                    // Out-of-range values are replaced by the default in this mode.
                    if (value <= base.Maximum && value >= base.Minimum)
                        base.Value = value;
                    else
                        base.Value = m_DefaultValue;
                }
			}			
		}

        /// <summary>
        /// Both ',' and '.' are replaced with the culture's currency decimal separator.
        /// </summary>
        private Regex regKommaPoint = new Regex(@"[,.]", RegexOptions.Compiled);
        /// <summary>
        /// das Komma/Punkt wird an die culture angepaßt,letztendlich: Komma im deutschsprachigen Gebrauch.
        /// </summary>
        private string sep = NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator;
        public override string Text
        {
            get
            {
                return this.regKommaPoint.Replace(base.Text, this.sep);
            }
            set
            {
                base.Text = this.regKommaPoint.Replace(value, this.sep);
            }
        }
        /// <summary>
        /// Überlauf-Verhalten, das für das NudSave abgirufen oder eingestellt werden kann.
        /// </summary>
		public UpDownType UpDownType
		{
			get{ return m_UpDownType; }
			set{ m_UpDownType = value; }
		}

        public decimal DefaultValue
        {
            get { return this.m_DefaultValue; }
            set
            {
                // The default is clamped to the current range; the Minimum and Maximum setters
                // clamp it again.
                if (value <= base.Maximum && value >= base.Minimum)
                    this.m_DefaultValue = value;
                else if (value > base.Maximum)
                    this.m_DefaultValue = base.Maximum;
                else
                    this.m_DefaultValue = base.Minimum;
            }
        }

        public new decimal Maximum
        {
            get
            {
                return base.Maximum;
            }
            set
            {
                // Only the default is clamped here; base.Value is not adjusted by this setter.
                base.Maximum = value;
                if (this.m_DefaultValue > base.Maximum)
                {
                    this.m_DefaultValue = base.Maximum;
                }
            }
        }

        public new decimal Minimum
        {
            get
            {
                return base.Minimum;
            }
            set
            {
                base.Minimum = value;
                if (this.m_DefaultValue < base.Minimum)
                {
                    this.m_DefaultValue = base.Minimum;
                }
            }
        }
    }
}
