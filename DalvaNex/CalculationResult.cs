/*
 * Takes a snapshot of a SubGrid's calculated values into four dictionaries keyed by the pipelines,
 * stations, consumers and profile consumers themselves. The values are copied into structs of
 * plain numbers and enums when the object is constructed. Save then writes only the pipe results
 * to a text file in the temp folder.
 */
using System.Collections.Generic;
using System.IO;

namespace DalvaNex
{
   public class CalculationResult
   {
      /// <summary>
      /// Each fill method uses Dictionary.Add, so an object listed twice in the SubGrid throws
      /// ArgumentException.
      /// </summary>
      public CalculationResult(SubGrid sg)
      {
         FillPipeResults(sg);
         FillStationResults(sg);
         FillConsumerResults(sg);
         FillProfileConsumerResults(sg);
      }

      public Dictionary<Station, CalculatedValues> StationResults { get; } = new Dictionary<Station, CalculatedValues>();
      public Dictionary<Pipeline, PipeCalculatedValue> PipeResults { get; } = new Dictionary<Pipeline, PipeCalculatedValue>();
      public Dictionary<Consumer, ConsumerCalculatedValue> ConsumerResults { get; } = new Dictionary<Consumer, ConsumerCalculatedValue>();
      public Dictionary<ProfileConsumer, ConsumerCalculatedValue> ProfileConsumerResults { get; } = new Dictionary<ProfileConsumer, ConsumerCalculatedValue>();

      /// <summary>
      /// Writes one "Code;P1;P2;Q" line per pipe, with pressures in Pa and flow in m3h, formatted
      /// in the current culture. The name holds the counter and the time to the second. For
      /// example, counter 3 gives PipeResult-3-yyyyMMdd-HHmmss.txt, so a second save with the same
      /// counter within the same second overwrites the first.
      /// </summary>
      public void Save(int counter)
      {
         string fileName = Path.Combine(Path.GetTempPath(), string.Format("PipeResult-{0}-{1}.txt", counter, System.DateTime.Now.ToString("yyyyMMdd-HHmmss")));

         using (StreamWriter sw = new StreamWriter(fileName))
         {
            foreach (var pair in PipeResults)
            {
               sw.WriteLine(string.Format("{0};{1};{2};{3}", pair.Key.Code, pair.Value.P1, pair.Value.P2, pair.Value.Q));
            }
         }
      }
      /// <summary>
      /// Station pressures here are in bar, whereas consumer and pipe pressures are stored in Pa.
      /// </summary>
      public struct CalculatedValues
      {
         public Station.eStationState state;
         public Station.eStationLimited limited;
         public GreenPlus.eState istate;

         public double calculatedCapacity; // m3h
         public double calculatedPin; // bar
         public double pCalc; // bar
      }
      /// <summary>
      /// Pressure in Pa and calculated flow in m3h, filled the same way for consumers and profile
      /// consumers.
      /// </summary>
      public struct ConsumerCalculatedValue
      {
         public double P;
         public double Qcalc;
      }
      /// <summary>
      /// P1 and P2 are the remaining pressures at the pipe's two ends in Pa, and Q is the flow in
      /// m3h.
      /// </summary>
      public struct PipeCalculatedValue
      {
         public double P1;
         public double P2;
         public double Q;
      }


      void FillProfileConsumerResults(SubGrid sg)
      {
         foreach (ProfileConsumer pc in sg.ProfileConsumers)
         {
            ProfileConsumerResults.Add(pc, new ConsumerCalculatedValue { P = pc.P.Pa, Qcalc = pc.Qcalc.m3h });
         }
      }
      void FillConsumerResults(SubGrid sg)
      {
         foreach (Consumer c in sg.Consumers)
         {
            ConsumerResults.Add(c, new ConsumerCalculatedValue { P = c.P.Pa, Qcalc = c.Qcalc.m3h });
         }
      }
      private void FillStationResults(SubGrid sg)
      {
         foreach (Station s in sg.Stations)
         {
            StationResults.Add(s, new CalculatedValues
            {
               state = s.State,
               limited = s.Limited,
               istate = s.iState,
               calculatedCapacity = s.calculatedCapacity.m3h,
               calculatedPin = s.calculatedPin.bar,
               pCalc = s.Pcalc.bar
            });
         }
      }
      private void FillPipeResults(SubGrid sg)
      {
         foreach (Pipeline p in sg.Pipelines)
         {
            PipeResults.Add(p, new PipeCalculatedValue { P1 = p.remainingPressure1.Pa, P2 = p.remainingPressure2.Pa, Q = p.flow.m3h });
         }
      }
   }
}
