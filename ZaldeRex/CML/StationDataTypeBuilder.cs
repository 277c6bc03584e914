/*
 * Builds a CML.StationDataType through chained calls, each of which writes one property straight
 * onto a single instance made in the constructor and returns the builder. UseDefaults fills the
 * fail rate, down time, the eight named components and two inspections in one step, so it belongs
 * first in a chain: any With call made before it for those properties is overwritten. Build hands
 * back that same instance, not a copy.
 */
using System;
using System.Collections.Generic;

namespace ZaldeRex.CML
{
    public sealed class StationDataTypeBuilder
    {
        /// <summary>
        /// The one object every method writes to; it is created with the builder, so With calls
        /// need no setup and Build never returns null.
        /// </summary>
        private readonly CML.StationDataType _instance;

        public StationDataTypeBuilder() => _instance = new CML.StationDataType();

        /// <summary>
        /// Only Reg1, Sa11 and Sa12 are marked used and get fail-open and fail-close values; the
        /// other five components get just an Id and keep whatever ComponentDataTypeBuilder leaves
        /// by default. Components is left untouched.
        /// </summary>
        public StationDataTypeBuilder UseDefaults()
        {
            _instance.DownTime = TimeSpan.FromHours(10);
            _instance.FailRate = 0.01;
            _instance.Reg1 = new ComponentDataTypeBuilder()
                .WithId("Reg1")
                .WithUsed(true)
                .WithFailOpen(0.04)
                .WithFailClose(0.04)
                .Build();
            _instance.Mon1 =
                new ComponentDataTypeBuilder().WithId("Mon1").Build();
            _instance.Sa11 = new ComponentDataTypeBuilder()
                .WithId("Sa11")
                .WithUsed(true)
                .WithFailOpen(0.02)
                .WithFailClose(0.02)
                .Build();
            _instance.Sa12 = new ComponentDataTypeBuilder()
                .WithId("Sa12")
                .WithUsed(true)
                .WithFailOpen(0.02)
                .WithFailClose(0.02)
                .Build();
            _instance.Reg2 =
                new ComponentDataTypeBuilder().WithId("Reg2").Build();
            _instance.Mon2 =
                new ComponentDataTypeBuilder().WithId("Mon2").Build();
            _instance.Sa21 =
                new ComponentDataTypeBuilder().WithId("Sa21").Build();
            _instance.Sa22 =
                new ComponentDataTypeBuilder().WithId("Sa22").Build();
            // Assigns a new collection of two inspections; only the first is flagged functional,
            // and both share the same interval.
            _instance.Inspections = [
                new InspectionBuilder()
                    .WithFunctional(true)
                    .WithStart(39)
                    .WithInterval(52)
                    .Build(),
                new InspectionBuilder()
                    .WithStart(13)
                    .WithInterval(52)
                    .Build()
            ];

            return this;
        }
        public StationDataTypeBuilder WithFailRate(double failRate)
        {
            _instance.FailRate=failRate;
            return this;

        }

        public StationDataTypeBuilder WithDownTime(TimeSpan downTime)
        {
            _instance.DownTime=downTime;
            return this;
        }
        public StationDataTypeBuilder WithComponents(IComponentDataType[] components)
        {
            _instance.Components=components;
            return this;
        }
        public StationDataTypeBuilder WithReg1(IComponentDataType reg1)
        {
            _instance.Reg1=reg1;
            return this;
        }

        public StationDataTypeBuilder WithMon1(IComponentDataType mon1)
        {
            _instance.Mon1=mon1;
            return this;
        }

        public StationDataTypeBuilder WithSa11(IComponentDataType sa11)
        {
            _instance.Sa11=sa11;
            return this;
        }

        public StationDataTypeBuilder WithSa12(IComponentDataType sa12)
        {
            _instance.Sa12=sa12;
            return this;
        }

        public StationDataTypeBuilder WithReg2(IComponentDataType reg2)
        {
            _instance.Reg2=reg2;
            return this;
        }

        public StationDataTypeBuilder WithMon2(IComponentDataType mon2)
        {
            _instance.Mon2=mon2;
            return this;
        }

        public StationDataTypeBuilder WithSa21(IComponentDataType sa21)
        {
            _instance.Sa21=sa21;
            return this;
        }

        public StationDataTypeBuilder WithSa22(IComponentDataType sa22)
        {
            _instance.Sa22=sa22;
            return this;
        }
        /// <summary>
        /// Copies the given items into the existing Inspections collection after clearing it,
        /// instead of keeping the caller's list, so later edits to that list do not reach the
        /// station; an empty argument leaves no inspections.
        /// </summary>
        public StationDataTypeBuilder WithInspections(IList<IInspection> inspections)
        {
            _instance.Inspections.Clear();
            foreach (var inspection in inspections)
            {
                _instance.Inspections.Add(inspection);
            }

            return this;
        }

        /// <summary>
        /// Returns the builder's own instance, so a With call after Build still changes the object
        /// already handed out.
        /// </summary>
        public CML.StationDataType Build()
        {
            return this._instance;
        }
    }
}
