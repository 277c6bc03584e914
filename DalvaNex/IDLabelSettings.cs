/*
 * Keeps one shared set of nine on/off switches for which IDs, labels and grid lines the map shows.
 * The single instance starts from the application's user settings and then overlays a company-wide
 * XML file kept in the CompanySettings folder. Update copies the switches back into the user
 * settings object, Save also persists it, and SaveToFile additionally writes the company file.
 * Reading and writing the company file go by element position, so both must list the items in the
 * same order. The grid-lines switch is never part of that file and always comes from the user
 * settings.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace DalvaNex
{
  public sealed class IDLabelSettings
  {
    #region implementation variables
    /// <summary>
    /// The application's shared default settings object, so values copied in by Update are visible
    /// to other users of Settings.Default before anything is saved.
    /// </summary>
    DalvaNex.Properties.Settings settings = DalvaNex.Properties.Settings.Default;

    /// <summary>
    /// Each switch lives in a BoolSettingsItem, which exposes it through the matching Settings
    /// property and reads or writes its own XML in the company file.
    /// </summary>
    BoolSettingsItem showPipeIDSettings = new BoolSettingsItem(){Name = "ShowPipeID"};
    BoolSettingsItem showStationIDSettings = new BoolSettingsItem(){Name = "ShowStationID"};
    BoolSettingsItem showValveIDSettings = new BoolSettingsItem(){Name = "ShowValveID"};
    BoolSettingsItem showConsumerIDSettings = new BoolSettingsItem(){Name = "ShowConsumerID"};
    BoolSettingsItem showProfileConsumerIDSettings = new BoolSettingsItem(){Name = "ShowProfileConsumerID"};
    BoolSettingsItem showHeightNodeIDSettings = new BoolSettingsItem(){Name = "ShowHeightNodeID"};
    BoolSettingsItem showGridLinesSettings = new BoolSettingsItem(){Name = "ShowGridLines"};
    BoolSettingsItem showWorkplanLabelSettings = new BoolSettingsItem(){Name = "ShowWorkplanLabel"};
    BoolSettingsItem showPostItLabelSettings = new BoolSettingsItem(){Name = "ShowPostItLabel"};
    #endregion

    #region Props
    public BoolSettingsItem ShowPipeIDSettings { get { return showPipeIDSettings; } }
    public BoolSettingsItem ShowStationIDSettings { get { return showStationIDSettings; } }
    public BoolSettingsItem ShowValveIDSettings { get { return showValveIDSettings; } }
    public BoolSettingsItem ShowConsumerIDSettings { get { return showConsumerIDSettings; } }
    public BoolSettingsItem ShowProfileConsumerIDSettings { get { return showProfileConsumerIDSettings; } }
    public BoolSettingsItem ShowHeightNodeIDSettings { get { return showHeightNodeIDSettings; } }
    public BoolSettingsItem ShowGridLinesSettings { get { return showGridLinesSettings; } }
    public BoolSettingsItem ShowWorkplanLabelSettings { get { return showWorkplanLabelSettings; } }
    public BoolSettingsItem ShowPostItLabelSettings { get { return showPostItLabelSettings; } }

    /// <summary>
    /// The bool properties pass straight through to the item's Value; a change reaches the user
    /// settings only after Update.
    /// </summary>
    public bool ShowPipeID { get { return showPipeIDSettings.Value; } set { showPipeIDSettings.Value = value; }}

    public bool ShowStationID { get { return showStationIDSettings.Value; } set { showStationIDSettings.Value = value; }}

    public bool ShowValveID { get { return showValveIDSettings.Value; } set { showValveIDSettings.Value = value; }}

    public bool ShowConsumerID { get { return showConsumerIDSettings.Value; } set { showConsumerIDSettings.Value = value; }}

    public bool ShowProfileConsumerID { get { return showProfileConsumerIDSettings.Value;} set { showProfileConsumerIDSettings.Value = value; }}

    public bool ShowHeightNodeID { get { return showHeightNodeIDSettings.Value; } set { showHeightNodeIDSettings.Value = value; }}

    public bool ShowGridLines { get { return showGridLinesSettings.Value;} set { showGridLinesSettings.Value = value; }}

    public bool ShowWorkplanLabel { get { return showWorkplanLabelSettings.Value; } set { showWorkplanLabelSettings.Value = value; }}

    public bool ShowPostItLabel { get { return showPostItLabelSettings.Value;} set { showPostItLabelSettings.Value = value; }}

    #endregion
    /// <summary>
    /// Private, so the only instance is the one created for Instance; each item first takes the
    /// matching user setting, whose names say Label where the items say ID.
    /// </summary>
    private IDLabelSettings() //constructor
    {
      showPipeIDSettings.Value = settings.ShowPipeLabel;
      showStationIDSettings.Value = settings.ShowStationLabel;
      showValveIDSettings.Value = settings.ShowValveLabel;
      showConsumerIDSettings.Value = settings.ShowConsumerLabel;
      showProfileConsumerIDSettings.Value = settings.ShowProfileConsumerLabel;
      showHeightNodeIDSettings.Value = settings.ShowHeightNodeLabel;
      showGridLinesSettings.Value = settings.ShowGridlines;
      showWorkplanLabelSettings.Value = settings.ShowWorkplanLabel;
      showPostItLabelSettings.Value = settings.ShowPostItLabel;

      // Runs after the user settings are copied in, so the company file wins for every item it
      // contains. A company file that cannot be read keeps the user settings of the items it
      // did not give.
      try
      {
        ReadFromFile();
      }
      catch (System.Exception)
      {}
    }

    /// <summary>
    /// Copies every switch into the settings object in memory only; nothing reaches disk until
    /// settings.Save runs, as in Save and SaveToFile.
    /// </summary>
    public void Update()
    {
      settings.ShowPipeLabel = ShowPipeID;
      settings.ShowStationLabel = ShowStationID;
      settings.ShowValveLabel = ShowValveID;
      settings.ShowConsumerLabel = ShowConsumerID;
      settings.ShowProfileConsumerLabel = ShowProfileConsumerID;
      settings.ShowHeightNodeLabel = ShowHeightNodeID;
      settings.ShowGridlines = ShowGridLines;
      settings.ShowWorkplanLabel = ShowWorkplanLabel;
      settings.ShowPostItLabel = ShowPostItLabel;
    }

    public void Save()
    {
      Update();
      settings.Save();
    }

    /// <summary>
    /// Builds the path from the CompanySettings folder and the fixed file name; a missing file is
    /// skipped and every switch keeps its current value.
    /// </summary>
    public void ReadFromFile()
    {
      string fileName = settings.CompanySettings + Path.DirectorySeparatorChar + settingsFileName;
      if (File.Exists(fileName))
      {
        XmlDocument doc = new XmlDocument();
        // No resolver, so external resources referenced by the file are not fetched while it
        // loads.
        doc.XmlResolver = null;
        doc.PreserveWhitespace = true;

        doc.Load(fileName);
        // Opens a second reader on the same file; the root element read through it supplies the
        // child nodes used below.
        using (XmlReader reader = XmlReader.Create(fileName, XmlImport.Settings))
        {
          reader.MoveToContent();

          // The root element's name is not checked; only its child positions matter.
          XmlNode node = doc.ReadNode(reader);
          // Child positions 0 to 7 must match the order SaveToFile writes; if the file has fewer
          // than eight children, indexing throws after the earlier items were already read, and
          // the constructor swallows that.
          showPipeIDSettings.ReadXML(node.ChildNodes[0]);
          showStationIDSettings.ReadXML(node.ChildNodes[1]);
          showValveIDSettings.ReadXML(node.ChildNodes[2]);
          showConsumerIDSettings.ReadXML(node.ChildNodes[3]);
          showProfileConsumerIDSettings.ReadXML(node.ChildNodes[4]);
          showHeightNodeIDSettings.ReadXML(node.ChildNodes[5]);
          showWorkplanLabelSettings.ReadXML(node.ChildNodes[6]);
          showPostItLabelSettings.ReadXML(node.ChildNodes[7]);
        }
      }
    }

    /// <summary>
    /// Saves the user settings before touching the company file, so they are stored even if writing
    /// the file fails.
    /// </summary>
    public void SaveToFile()
    {
      Update();
      settings.Save();
      // Only IOException is caught here; other failures, such as missing write access, reach the
      // caller.
      try
      {
        if (!Directory.Exists(settings.CompanySettings))
        {
          Directory.CreateDirectory(settings.CompanySettings);
        }
        string fileName = settings.CompanySettings + Path.DirectorySeparatorChar + settingsFileName;
        // A null encoding makes the writer use UTF-8.
        XmlTextWriter writer = new XmlTextWriter(fileName, null);
        writer.Formatting = System.Xml.Formatting.Indented;
        // The eight items are written in the order ReadFromFile expects them by position.
        writer.WriteStartElement("IDLabels");
        showPipeIDSettings.WriteXML(writer);
        showStationIDSettings.WriteXML(writer);
        showValveIDSettings.WriteXML(writer);
        showConsumerIDSettings.WriteXML(writer);
        showProfileConsumerIDSettings.WriteXML(writer);
        showHeightNodeIDSettings.WriteXML(writer);
        showWorkplanLabelSettings.WriteXML(writer);
        showPostItLabelSettings.WriteXML(writer);
        writer.WriteEndElement();
        writer.Close(); // write the XML to the file and close it
      }
      catch(IOException)
      {}
    }

    public static IDLabelSettings Instance { get { return _instance; } }

    public const string settingsFileName = "company.idlabel.settings";

    /// <summary>
    /// Created once when the type is initialised, which runs the constructor and its file read a
    /// single time.
    /// </summary>
    private static readonly IDLabelSettings _instance = new IDLabelSettings();

  }
}
