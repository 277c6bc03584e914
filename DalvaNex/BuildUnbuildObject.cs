/*
 * Plain holder pairing an initiating WorkplanAction with its old action data.
 */
namespace DalvaNex
{
   public class BuildUnbuildObject
   {
      public WorkplanAction Initiator;
      public object OldActionData;
   }
}
