/*
 * Describes a large consumer's flow profile and computes its flow from a maximum flow and a
 * temperature. The four profile values live in fields and are mirrored into settings items. These
 * items read and write an XML profile file in the company settings folder. Loading fills the items
 * from the file and then the fields from the items. Saving copies the fields into the items and
 * then writes the items, in the same order the loader reads them back by position.
 */
using System.IO;
using System.Xml;
using DalvaNex.Properties;

namespace DalvaNex
{
	/// <summary>
	/// This is distretion definition of large consumers (large customers).
	/// a method that computes the flow of the large user as a function of temperature
	/// </summary>
	public class LargeCustomerDefinition
	{
		private SubGrid _parent = null; 
		private Settings settings = Settings.Default;
		
		private double _sfmax = 1.0;
		private double _sfbase = 0.1;
		private Temperature _tmin = new Temperature() {Celsius = -12.0};
		private Temperature _tmax = new Temperature() {Celsius = 18.0};
		private int _id;
		private string _name;

		/// <summary>
		/// Each item carries a name and an allowed range; the two temperature items hold degrees
		/// Celsius.
		/// </summary>
		private DoubleSettingsItem sfmaxSettingsItem = new DoubleSettingsItem() { Name = "Sfmax", MinValue = 0.0, MaxValue = 100.0 };
		private DoubleSettingsItem sfbaseSettingsItem = new DoubleSettingsItem() { Name = "Sfbase", MinValue = 0.0, MaxValue = 100.0 };
		private DoubleSettingsItem tminSettingsItem = new DoubleSettingsItem () { Name = "Tmin", MinValue = -100.0, MaxValue = 100.0 };
		private DoubleSettingsItem tmaxSettingsItem = new DoubleSettingsItem () { Name = "Tmax", MinValue = -100.0, MaxValue = 100.0 };
		
		public SubGrid Parent 
		{
			get {return this._parent;}
			set {_parent = value;}
		}
		
		public int id
		{
			get {return _id;}
			set {_id = value;}
		}
		
		public string name 
		{
			get {return _name;}
			set {_name = value;}
		}
		
		public double sfmax
		{
			get {return _sfmax;}
			set { _sfmax = value;}
		}
		
		public double sfbase
		{
			get {return _sfbase;}
			set {_sfbase = value;}
		}
		
		public Temperature tmin
		{
			get {return _tmin;}
			set {_tmin = value;}
		}
		
		public Temperature tmax
		{
			get {return _tmax;}
			set {_tmax = value;}
		}
		
		
		public LargeCustomerDefinition Clone()
		{
			return (LargeCustomerDefinition) MemberwiseClone();
		}
		
		/// <summary>
		/// Copies the name and the four profile values, but not the id, the parent or the settings
		/// items.
		/// </summary>
		public void CopyTo(LargeCustomerDefinition destination)
		{
			destination._name = this._name;
			destination._sfbase = this._sfbase;
			destination._sfmax = this._sfmax;
			destination._tmax = this._tmax;
			destination._tmin = this._tmin;
		}

		/// <summary>
		/// Clamps t into [tmin, tmax] and interpolates linearly from sfmax at tmin down to sfbase
		/// at tmax, then scales qmax by the result. With the defaults, 3 °C lies halfway through
		/// the 30-degree range, so the factor is 1 − 0.9 × 0.5 = 0.55. At −20 °C t clamps to tmin
		/// and the factor is 1.0; at 25 °C it clamps to tmax and the factor is 0.1.
		/// </summary>
		public Flow Qt(Flow qmax, Temperature t)
		{
			if(t < tmin) 
				t = tmin;
			else
			if(t> tmax) 
				t = tmax;
	
			return (sfmax - (sfmax - sfbase) * ( t - tmin).Kelvin / (tmax - tmin).Kelvin) * qmax;
		}		
		
		public DoubleSettingsItem SfMaxSettingsItem
		{
			get {return sfmaxSettingsItem;}
		}
			
		public DoubleSettingsItem SfBaseSettingsItem
		{
			get {return sfbaseSettingsItem;}
		}
		
		public DoubleSettingsItem TMinSettingsItem
		{
			get {return tminSettingsItem;}
		}
		
		public DoubleSettingsItem TMaxSettingsItem
		{
			get {return tmaxSettingsItem;}
		}
		
		public const string settingsFileName = "company.profile.settings";
		
		public void LoadFromFile()
        {
            string path = settings.CompanySettings;
            path += Path.DirectorySeparatorChar + settingsFileName;
            // With no file, the defaults from the field initializers stay in place.
            if(!File.Exists(path)) return;

            XmlDocument doc = new XmlDocument();
            // With no resolver set, external references in the file are not fetched.
            doc.XmlResolver = null;
            doc.PreserveWhitespace = true;
            doc.Load(path);
            using(XmlReader reader = XmlReader.Create(path, XmlImport.Settings))
            {
                reader.MoveToContent();
                // The document serves as a node factory here. The root's children are then read by
                // position, 0 to 3, in the order SaveToFile writes them.
                XmlNode root = doc.ReadNode(reader);

                sfmaxSettingsItem.ReadXML(root.ChildNodes[0]);
                sfbaseSettingsItem.ReadXML(root.ChildNodes[1]);
                tminSettingsItem.ReadXML(root.ChildNodes[2]);
                tmaxSettingsItem.ReadXML(root.ChildNodes[3]);
                
                _sfmax = sfmaxSettingsItem.Value;
                _sfbase = sfbaseSettingsItem.Value;
                // Temperatures are rebuilt from the Celsius values stored in the items.
                _tmin = new Temperature() {Celsius = tminSettingsItem.Value};
                _tmax = new Temperature() {Celsius = tmaxSettingsItem.Value};
            }
        }

        public void SaveToFile()
        {
            // Fields are copied into the items first; otherwise the file would get whatever values
            // the items last held.
            UpdateSettings();
            // An IOException from creating the folder or from writing is swallowed, so the caller
            // sees no error.
            try
            {
                if (!Directory.Exists(settings.CompanySettings))
                    Directory.CreateDirectory(settings.CompanySettings);
                string path = settings.CompanySettings;
                path += Path.DirectorySeparatorChar + settingsFileName;
                XmlTextWriter writer = new XmlTextWriter(path, null);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartElement("ProfileSettings");
                sfmaxSettingsItem.WriteXML(writer);
                sfbaseSettingsItem.WriteXML(writer);
                tminSettingsItem.WriteXML(writer);
                tmaxSettingsItem.WriteXML(writer);
                // Closing the writer also ends the open ProfileSettings element.
                writer.Close();

            }
            catch (IOException)
            { }
        }

        /// <summary>
        /// Returns a new instance with the defaults, overwritten from the profile file when that
        /// file exists.
        /// </summary>
        public static LargeCustomerDefinition LCdefProfileConsumer()
        {
        	LargeCustomerDefinition profileConsumer = new LargeCustomerDefinition();
        	profileConsumer.LoadFromFile();
            return profileConsumer;
        }
        
        private void UpdateSettings()
        {
            sfmaxSettingsItem.Value = _sfmax;
            sfbaseSettingsItem.Value = _sfbase;
            tminSettingsItem.Value = _tmin.Celsius;
            tmaxSettingsItem.Value = _tmax.Celsius;
        }
	}
}
