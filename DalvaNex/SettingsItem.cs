/*
 * Typed settings values that carry a Name and a ReadOnly flag and are stored as XML. The int,
 * double and float items clamp any assigned value into [MinValue, MaxValue]. ReadXML reads child
 * nodes by position, not by element name: a node with a single child sets only the value, and any
 * other node is read as the full layout that WriteXML always writes. For numeric items the child
 * order is Value, MinValue, MaxValue, ReadOnly; the colour, bool and string items use Value,
 * ReadOnly.
 */
using System;
using System.Xml;
using System.Drawing;

namespace DalvaNex
{
  public abstract class SettingsItem
  {
    public Boolean ReadOnly { get; set; }
    public string Name { get; set; }
  }

  public class IntSettingsItem : SettingsItem
  {
    /// <summary>
    /// Both bounds default to 0, so before bounds are set every assignment is clamped to 0.
    /// </summary>
    private int value = 0;
    public int MinValue = 0;
    public int MaxValue = 0;

    public int Value
    {
      get { return value; }
      // Out-of-range values are clamped; for example, with bounds 0 to 10, assigning 15 stores 10
      // and assigning -3 stores 0.
      set
      {
        if (value >= MinValue && value <= MaxValue)
          this.value = value;
        else if (value < MinValue)
          this.value = MinValue;
        else if (value > MaxValue)
          this.value = MaxValue;
      }
    }

    public void ReadXML(XmlNode node)
    {
      // The short form clamps against the bounds the item already has.
      if (node.ChildNodes.Count == 1)
        Value = XmlConvert.ToInt32(node.ChildNodes[0].InnerText);
      else
      {
        // The bounds are read before the value, so the value is clamped against the newly read
        // range.
        MinValue = XmlConvert.ToInt32(node.ChildNodes[1].InnerText);
        MaxValue = XmlConvert.ToInt32(node.ChildNodes[2].InnerText);
        Value = XmlConvert.ToInt32(node.ChildNodes[0].InnerText);
        ReadOnly = XmlConvert.ToBoolean(node.ChildNodes[3].InnerText);
      }
    }

    public void WriteXML(XmlWriter writer)
    {
      writer.WriteStartElement(Name);
      // The int values go through the double overload for writing.
      WriteXMLValue(writer, "Value", Value);
      WriteXMLValue(writer, "MinValue", MinValue);
      WriteXMLValue(writer, "MaxValue", MaxValue);
      WriteXMLValue(writer, "ReadOnly", ReadOnly);
      writer.WriteEndElement();
    }

    /// <summary>
    /// Writes one child element holding a single typed value; the write order in WriteXML fixes the
    /// positions that ReadXML expects.
    /// </summary>
    private static void WriteXMLValue(XmlWriter writer, string element, double value)
    {
      writer.WriteStartElement(element);
      writer.WriteValue(value);
      writer.WriteEndElement();
    }

    private static void WriteXMLValue(XmlWriter writer, string element, bool value)
    {
      writer.WriteStartElement(element);
      writer.WriteValue(value);
      writer.WriteEndElement();
    }
  }

  public class DoubleSettingsItem : SettingsItem
  {
    private double value = 0;
    public double MinValue = 0;
    public double MaxValue = 0;

    public double Value
    {
      get { return value; }
      set
      {
        // A NaN fails every comparison here, so assigning NaN leaves the stored value unchanged.
        if (value >= MinValue && value <= MaxValue)
          this.value = value;
        else if (value < MinValue)
          this.value = MinValue;
        else if (value > MaxValue)
          this.value = MaxValue;
      }
    }

    public void ReadXML(XmlNode node)
    {
      if (node.ChildNodes.Count == 1)
        Value = XmlConvert.ToDouble(node.ChildNodes[0].InnerText);
      else
      {
        // As in the int item, the bounds are set before the value so that clamping uses the stored
        // range.
        MinValue = XmlConvert.ToDouble(node.ChildNodes[1].InnerText);
        MaxValue = XmlConvert.ToDouble(node.ChildNodes[2].InnerText);
        Value = XmlConvert.ToDouble(node.ChildNodes[0].InnerText);
        ReadOnly = XmlConvert.ToBoolean(node.ChildNodes[3].InnerText);
      }
    }

    public void WriteXML(XmlWriter writer)
    {
      writer.WriteStartElement(Name);
      WriteXMLValue(writer, "Value", Value);
      WriteXMLValue(writer, "MinValue", MinValue);
      WriteXMLValue(writer, "MaxValue", MaxValue);
      WriteXMLValue(writer, "ReadOnly", ReadOnly);
      writer.WriteEndElement();
    }

    private static void WriteXMLValue(XmlWriter writer, string element, double value)
    {
      writer.WriteStartElement(element);
      writer.WriteValue(value);
      writer.WriteEndElement();
    }

    private static void WriteXMLValue(XmlWriter writer, string element, bool value)
    {
      writer.WriteStartElement(element);
      writer.WriteValue(value);
      writer.WriteEndElement();
    }
  }

  public class FloatSettingsItem : SettingsItem
  {
    private float value = 0;
    public float MinValue = 0;
    public float MaxValue = 0;

    public float Value
    {
      get { return value; }
      set
      {
        // Same clamping rule as the other numeric items, including leaving the value unchanged on
        // NaN.
        if (value >= MinValue && value <= MaxValue)
          this.value = value;
        else if (value < MinValue)
          this.value = MinValue;
        else if (value > MaxValue)
          this.value = MaxValue;
      }
    }

    public void ReadXML(XmlNode node)
    {
      // XmlConvert reads culture-invariant text, so a decimal point is expected regardless of the
      // system locale.
      if (node.ChildNodes.Count == 1)
        Value = XmlConvert.ToSingle(node.ChildNodes[0].InnerText);
      else
      {
        MinValue = XmlConvert.ToSingle(node.ChildNodes[1].InnerText);
        MaxValue = XmlConvert.ToSingle(node.ChildNodes[2].InnerText);
        Value = XmlConvert.ToSingle(node.ChildNodes[0].InnerText);
        ReadOnly = XmlConvert.ToBoolean(node.ChildNodes[3].InnerText);
      }
    }

    public void WriteXML(XmlWriter writer)
    {
      writer.WriteStartElement(Name);
      WriteXMLValue(writer, "Value", Value);
      WriteXMLValue(writer, "MinValue", MinValue);
      WriteXMLValue(writer, "MaxValue", MaxValue);
      WriteXMLValue(writer, "ReadOnly", ReadOnly);
      writer.WriteEndElement();
    }

    private static void WriteXMLValue(XmlWriter writer, string element, float value)
    {
      writer.WriteStartElement(element);
      writer.WriteValue(value);
      writer.WriteEndElement();
    }

    private static void WriteXMLValue(XmlWriter writer, string element, bool value)
    {
      writer.WriteStartElement(element);
      writer.WriteValue(value);
      writer.WriteEndElement();
    }
  }

  public class ColorSettingsItem : SettingsItem
  {
    public Color Value { get; set; }

    public void ReadXML(XmlNode node)
    {
      // The colour is stored as one signed ARGB integer; the colour read back has the same
      // channels but is not a named colour.
      if (node.ChildNodes.Count == 1)
        Value = Color.FromArgb(XmlConvert.ToInt32(node.ChildNodes[0].InnerText));
      else
      {
        Value = Color.FromArgb(XmlConvert.ToInt32(node.ChildNodes[0].InnerText));
        ReadOnly = XmlConvert.ToBoolean(node.ChildNodes[1].InnerText);
      }
    }

    public void WriteXML(XmlWriter writer)
    {
      writer.WriteStartElement(Name);
      // ToArgb packs alpha, red, green and blue into one Int32, which FromArgb in ReadXML unpacks.
      WriteXMLValue(writer, "Value", Value.ToArgb());
      WriteXMLValue(writer, "ReadOnly", ReadOnly);
      writer.WriteEndElement();
    }

    private static void WriteXMLValue(XmlWriter writer, string element, Int32 value)
    {
      writer.WriteStartElement(element);
      writer.WriteValue(value);
      writer.WriteEndElement();
    }

    private static void WriteXMLValue(XmlWriter writer, string element, bool value)
    {
      writer.WriteStartElement(element);
      writer.WriteValue(value);
      writer.WriteEndElement();
    }
  }

  public class BoolSettingsItem : SettingsItem
  {
    public Boolean Value { get; set; }

    public void ReadXML(XmlNode node)
    {
      // XmlConvert.ToBoolean accepts "true", "false", "1" and "0" and throws on any other text.
      if (node.ChildNodes.Count == 1)
        Value = XmlConvert.ToBoolean(node.ChildNodes[0].InnerText);
      else
      {
        Value = XmlConvert.ToBoolean(node.ChildNodes[0].InnerText);
        ReadOnly = XmlConvert.ToBoolean(node.ChildNodes[1].InnerText);
      }
    }

    public void WriteXML(XmlWriter writer)
    {
      writer.WriteStartElement(Name);
      WriteXMLValue(writer, "Value", Value);
      WriteXMLValue(writer, "ReadOnly", ReadOnly);
      writer.WriteEndElement();
    }

    private static void WriteXMLValue(XmlWriter writer, string element, bool value)
    {
      writer.WriteStartElement(element);
      writer.WriteValue(value);
      writer.WriteEndElement();
    }
  }

  public class StringSettingsItem : SettingsItem
  {
    public String Value { get; set; }

    public void ReadXML(XmlNode node)
    {
      // The text is taken as is, with no conversion.
      if (node.ChildNodes.Count == 1)
        Value = node.ChildNodes[0].InnerText;
      else
      {
        Value = node.ChildNodes[0].InnerText;
        ReadOnly = XmlConvert.ToBoolean(node.ChildNodes[1].InnerText);
      }
    }

    public void WriteXML(XmlWriter writer)
    {
      writer.WriteStartElement(Name);
      // Written in the same order, Value then ReadOnly, that ReadXML reads by position.
      WriteXMLValue(writer, "Value", Value);
      WriteXMLValue(writer, "ReadOnly", ReadOnly);
      writer.WriteEndElement();
    }

    private static void WriteXMLValue(XmlWriter writer, string element, string value)
    {
      writer.WriteStartElement(element);
      writer.WriteValue(value);
      writer.WriteEndElement();
    }

    private static void WriteXMLValue(XmlWriter writer, string element, bool value)
    {
      writer.WriteStartElement(element);
      writer.WriteValue(value);
      writer.WriteEndElement();
    }
  }
}
