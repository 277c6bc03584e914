/*
 * Holds the pressure and flow values of one capacity calculation, kept per pipeline, station, node
 * consumer and profile consumer in dictionaries keyed by the grid element, together with the
 * owning sub-grid, a time stamp and a comment. GridTools fingerprints a grid by hashing its XML
 * export.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EGIS.ShapeFileLib;

namespace DalvaNex
{

  public static class GridTools
  {
    /// <summary>
    /// Exports the whole grid as XML into memory and hashes those bytes, so two grids with
    /// identical XML export give the same hash.
    /// </summary>
    public static string GetHashOfGrid(DalvaNex.Grid grid)
    {
      MemoryStream stream = new MemoryStream();
      XMLExport.WriteXMLToStream(grid,stream);
      return Tools.CalculateHash(stream);
    }

  }

   public class MainResult
    { 

       public Pressure P1 = new Pressure();
       public Pressure P2 = new Pressure();
       public Flow Q = new Flow();
    }
    public class StationResult
    {
      public Station.eStationLimited Ss;
      public Station.eStationState StationState;
      public GreenPlus.eState GreenPlusState;
      public Pressure P = new Pressure();
      public Flow Q = new Flow();
      public Pressure Pin = new Pressure();
     }
    public class NodeConsumerResult
    {
      public Pressure P = new Pressure();
      public Flow Q = new Flow();
    }
    public class ProfileConsumerResult
    {
      public GreenPlus.eState Cs ;
      public Pressure P = new Pressure();
      public Flow Q = new Flow();
    }

  public class CapacityResult
   {
    public SubGrid Parent { get; set; }
    /// <summary>
    /// Defaults to a fixed early date until a result sets it.
    /// </summary>
    public DateTime TimeStamp = new DateTime(1900,1,1);
    public string Comment = string.Empty;
    /// <summary>
    /// None of the four result dictionaries is created here, so each stays null until the code that
    /// fills the result assigns it.
    /// </summary>
    public Dictionary<Pipeline, MainResult> MainResults;
    public Dictionary<Station, StationResult> StationResults;
    public Dictionary<Consumer, NodeConsumerResult> NodeConsumerResults;
    public Dictionary<ProfileConsumer, ProfileConsumerResult> ProfileConsumerResults;
  }

  

}
