using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Configuration.Install;
using System.Xml;
using System.IO;

namespace SetupInstallOverride
{
	[RunInstaller(true)]
	public class IreneInstaller : Installer
	{
		private IContainer components;

		public IreneInstaller()
		{
			InitializeComponent();
		}

		public override void Install(System.Collections.IDictionary stateSaver)
		{
			base.Install(stateSaver);

			string language = Context.Parameters["language"];
			
			string fileLanguage;
			switch (language)
			{
				case "1":
					fileLanguage = "en";
					break;
				case "2":
					fileLanguage = "nl";
					break;
				// Any other value, including a missing parameter (null), falls back to Dutch,
				// matching "2".
				default:
					fileLanguage = "nl";
					break;
			}

			// Set the language using the user settings for each of the release for IRENE,
			// to have one per Windows user account

			SetUserSetting("Language", fileLanguage);
		}

		private void SetUserSetting(string key, string value)
		{
			// Retrieve the IRENE configuration file
			var config = ConfigurationManager.OpenExeConfiguration(Path.Combine(new DirectoryInfo(Context.Parameters["assemblypath"].ToString()).Parent.FullName, "DalvaNex.exe"));

			var settings = config.SectionGroups["userSettings"];
			var setting = (settings.Sections["DalvaNex.Properties.Settings"] as ClientSettingsSection);
			if (setting == null) // Is null when the computer does not have IRENE installed yet
			{
				setting = new ClientSettingsSection();
				settings.Sections.Add("DalvaNex.Properties.Settings", setting);
			}

			// Set our setting
			SettingElement element = setting.Settings.Get(key);
			// An existing entry is taken out and added back after its value changes, so the
			// section keeps a single element per key.
			if (element != null)
				setting.Settings.Remove(element);
			else
			{
				element = new SettingElement(key, SettingsSerializeAs.String);
				element.Value = new SettingValueElement();
				// ValueXml needs an XmlNode, so a throwaway document creates the "value" element.
				XmlDocument doc = new XmlDocument();
				element.Value.ValueXml = doc.CreateElement("value");
			}

			// InnerXml parses the text as XML, so only plain values such as "en" or "nl" go in
			// unescaped.
			element.Value.ValueXml.InnerXml = value;
			setting.Settings.Add(element);

			// Write the configurationfile to disk
			config.Save(ConfigurationSaveMode.Modified);

			// Make sure the new settings are loaded before IRENE Zorg is run
			ConfigurationManager.RefreshSection("userSettings");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
		}
	}
}
