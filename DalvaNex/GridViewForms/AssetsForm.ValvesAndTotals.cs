/*
 * Part of AssetsForm that drives the valves grid and declares the form's nested helper types. The
 * valve grid is rebuilt for one SubGrid: the grid's view state is saved, a fresh valve DataTable
 * is bound through valveBindingSource, and the state is restored. The bulk-apply button validates
 * the valve panel, updates the current subgrid's valves, reloads the grid and redraws. The Bulk*
 * classes are plain value holders for bulk edits. Each *Totals class accumulates counts and sums
 * through repeated AddTotals calls, and its ToString formats the result with a Messages resource.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ConversionLibrary.Energy;
using ConversionLibrary.Energy.Converters;
using DgvFilterPopup;
using DalvaNex.Properties;

namespace DalvaNex.GridViewForms
{
    public partial class AssetsForm : Form
    {
        /// <summary>
        /// Rebuilds the valve grid for the given subgrid, keeping what SaveGridViewState records
        /// across the rebind.
        /// </summary>
        private void ReloadValves(SubGrid subgrid)
        {
            BindingSource bsrc = valveBindingSource;
            DataGridView dgv = dgvValves;
            // State is captured before DataSource changes, because replacing the binding source's
            // data resets its list and the grid regenerates its rows.
            SaveGridViewState(dgv, bsrc);
            // A new DataTable is built on every call rather than refreshing the existing one.
            bsrc.DataSource = Valves(subgrid);
            RestoreGridViewState(dgv, bsrc);
        }

        /// <summary>
        /// Returns <see cref="DataTable"/> with valves.
        /// </summary>
        private DataTable Valves(SubGrid subgrid)
        {
            // The fence filter is applied only when _usePolyFence is set and the view reports a
            // valid fence; otherwise the first argument is false, whatever the fence holds.
            return IreneDataTables.TableValves(_usePolyFence && ViewInterface.FenceValid,
                                               _insideSelection,
                                               subgrid.Valves);
        }

        /// <summary>
        /// Applies the bulk valve values to the current subgrid. It does nothing unless the valve
        /// panel's controls pass IsValid and at least one grid row is selected.
        /// </summary>
        private void btnApplyBulkValve_Click(object sender, EventArgs e)
        {
            if (IsValid(pnlValve.Controls) && dgvValves.SelectedRows.Count > 0)
            {
                // BindingSource.Current is null when the subgrid list is empty, which the check
                // below handles. A non-null item of another type would make this cast throw.
                SubGrid subgrid = (SubGrid)subGridsBindingSource.Current;
                if (subgrid != null)
                {
                    // The order matters: the model is updated first, then the grid is rebuilt from
                    // it, then the drawing is refreshed to show the new values.
                    UpdateValve(subgrid);
                    ReloadValves(subgrid);
                    RefreshDrawing();
                }
            }
        }

        #region Nested type: BulkCompressor
        /// <summary>
        /// Holds compressor values for a bulk edit. The Pressure and Flow fields start as new
        /// instances, so they are never null on a fresh object. The remaining fields start at null
        /// or zero until they are set.
        /// </summary>
        private class BulkCompressor
        {
            public Pressure P = new Pressure();
            public Pressure Pin = new Pressure();
            public Flow Qmax = new Flow();
            public Flow Qmin = new Flow();
            public string Name;
            public double Qmax_E;
            public double Qmin_E;
            public Profile PressureProfile;
            public Station.eStationState State;
        }
        #endregion Nested type: BulkCompressor

        #region Nested type: BulkConsumer
        /// <summary>
        /// Holds consumer values for a bulk edit. Q starts as a new Flow, while Name and LCDef
        /// start null.
        /// </summary>
        private class BulkConsumer
        {
            public Flow Q = new Flow();
            public string Name;
            public double Q_E;
            public LargeCustomerDefinition LCDef;
        }
        #endregion Nested type: BulkConsumer

        #region Nested type: BulkProfileConsumer
        /// <summary>
        /// Holds profile consumer values for a bulk edit. The two Flow fields are pre-created,
        /// while LCDef and Profile start null and TimeStamp starts at DateTime.MinValue.
        /// </summary>
        private class BulkProfileConsumer
        {
            public Flow PeakConsumption = new Flow();
            public Flow SYC = new Flow();
            public LargeCustomerDefinition LCDef;
            public double PeakConsumption_E;
            public DebietProfile Profile;
            public double SYC_E;
            public DateTime TimeStamp;
            public ProfileConsumer.eConnectionState State;
        }
        #endregion Nested type: BulkProfileConsumer

        #region Nested type: BulkStation
        /// <summary>
        /// Holds station values for a bulk edit. It has the same pressure and flow fields as
        /// BulkCompressor, plus Vp_refProc and a Regulator reference that starts null.
        /// </summary>
        private class BulkStation
        {
            public Pressure P = new Pressure();
            public Pressure Pin = new Pressure();
            public Flow Qmax = new Flow();
            public Flow Qmin = new Flow();
            public string Name;
            public double Qmax_E;
            public double Qmin_E;
            public double Vp_refProc;
            public Regulator Regulator;
            public Station.eStationState State;
        }
        #endregion Nested type: BulkStation

        #region Nested type: BulkSupplier
        /// <summary>
        /// Holds supplier values for a bulk edit. It matches BulkProfileConsumer, plus a Pmax
        /// pressure and a DrukProfile that starts null.
        /// </summary>
        private class BulkSupplier
        {
            public Flow PeakConsumption = new Flow();
            public Pressure Pmax = new Pressure();
            public Flow SYC = new Flow();
            public LargeCustomerDefinition LCDef;
            public double PeakConsumption_E;
            public DebietProfile Profile;
            public double SYC_E;
            public DateTime TimeStamp;
            public ProfileConsumer.eConnectionState State;
            public DrukProfile PressureProfile;
        }
        #endregion Nested type: BulkSupplier

        #region Nested type: CompressorTotals
        /// <summary>
        /// Sums compressor figures from Station items. Call AddTotals once per item, then ToString.
        /// _hi and _useEnergy are fixed at construction.
        /// </summary>
        private class CompressorTotals
        {
            private readonly double _hi;
            private readonly bool _useEnergy;
            private int count;
            private double totalCalculatedCapacity;
            private double totalCapacity;
            private double totalCapacity_E;

            public CompressorTotals(double hi, bool useEnergy)
            {
                _hi = hi;
                _useEnergy = useEnergy;
            }

            /// <summary>
            /// Each value is negated before it is added. For example, a qmin of -50 m3h adds 50 to
            /// totalCapacity, and a qmin of 30 adds -30.
            /// </summary>
            public void AddTotals(Station item)
            {
                count++;
                totalCapacity += item.qmin.m3h * -1;
                totalCapacity_E += item.Qmin_E * -1;
                totalCalculatedCapacity += item.calculatedCapacity.m3h * -1;
            }

            public override string ToString()
            {
                // The converter goes from M3 to kW using _hi as its third argument. It converts
                // only the calculated capacity, which is shown in both modes.
                IEnergyConverter eConvH = EnergyConverterFactory.CreateConvertor(EnergyScale.M3, EnergyScale.kW, _hi);

                // In energy mode the capacity comes from the Qmin_E sum instead of the m3h sum.
                // The calculated capacity stays in m3h and gets its kW conversion in both
                // branches.
                if (_useEnergy == true)
                {
                    return string.Format(Messages.CompressorGridView02, count, totalCapacity_E, totalCalculatedCapacity,
                                         eConvH.Convert(totalCalculatedCapacity));
                }
                else
                {
                    return string.Format(Messages.CompressorGridView01, count, totalCapacity, totalCalculatedCapacity,
                                         eConvH.Convert(totalCalculatedCapacity));
                }
            }
        }
        #endregion Nested type: CompressorTotals

        #region Nested type: ConsumerTotals
        /// <summary>
        /// Sums consumer figures. The q, Qcalc and Q_E values are added as they are, without a sign
        /// change.
        /// </summary>
        private class ConsumerTotals
        {
            private readonly double _hi;
            private readonly bool _useEnergy;
            private int count;
            private double verbruik;
            private double berekendverbruik;
            private double verbruik_e;

            public ConsumerTotals(double hi, bool useEnergy)
            {
                _hi = hi;
                _useEnergy = useEnergy;
            }

            public void AddTotals(Consumer item)
            {
                count++;
                verbruik += item.q.m3h;
                berekendverbruik += item.Qcalc.m3h;
                verbruik_e += item.Q_E;
            }

            public override string ToString()
            {
                // As in the other totals, only the calculated sum berekendverbruik is passed
                // through the M3-to-kW converter.
                IEnergyConverter eConvH = EnergyConverterFactory.CreateConvertor(EnergyScale.M3, EnergyScale.kW, _hi);

                if (_useEnergy == true)
                {
                    // In energy mode verbruik_e replaces verbruik as the second value. The count
                    // and the calculated figures stay the same in both modes.
                    return string.Format(Messages.ConsumerGridView18, count, verbruik_e, berekendverbruik,
                                                                      eConvH.Convert(berekendverbruik));
                }
                else
                {
                    return string.Format(Messages.ConsumerGridView17, count, verbruik, berekendverbruik,
                                                                      eConvH.Convert(berekendverbruik));
                }
            }
        }
        #endregion Nested type: ConsumerTotals

        #region Nested type: HeightTotals
        /// <summary>
        /// Only counts the height nodes passed in. The item itself is ignored.
        /// </summary>
        private class HeightTotals
        {
            private int count;

            public void AddTotals(HeightNode item)
            {
                count++;
            }

            public override string ToString()
            {
                return string.Format(Messages.HeightNodeGridView02, count);
            }
        }
        #endregion Nested type: HeightTotals

        #region Nested type: PipelineTotals
        /// <summary>
        /// Sums pipeline count, length, NumberOfCustomers and volume. It has no energy mode and no
        /// conversion.
        /// </summary>
        private class PipelineTotals
        {
            private int count;
            private double totalConsumers;
            private double totalLength;
            private double totalVolume;

            public void AddTotals(Pipeline item)
            {
                count++;
                totalLength += item.length.m;
                totalConsumers += item.NumberOfCustomers();
                // Computes the cylinder volume π·d²/4·L from the cm values, then scales it by
                // 0.001. For example, a length of 10000 cm and a diameter of 10 cm give
                // 10000·π·100·0.25·0.001 ≈ 785.4.
                totalVolume += item.length.cm *Math.PI * Math.Pow(item.diameter.cm,2)*.25*.001;
            }

            public override string ToString()
            {
                return string.Format(Messages.PipelineGridView18, count, totalLength, totalConsumers, totalVolume);
            }
        }
        #endregion Nested type: PipelineTotals

        #region Nested type: ProfileConsumerTotals
        /// <summary>
        /// Sums profile consumer figures: calculated Qcalc, peak and syc in both m3 and their _E
        /// forms.
        /// </summary>
        private class ProfileConsumerTotals
        {
            private readonly double _hi;
            private readonly bool _useEnergy;
            private int count;
            private double piekverbruik;
            private double piekverbruik_E;
            private double berekendverbruik;
            private double jaarverbruik;
            private double jaarverbruik_E;

            public ProfileConsumerTotals(double hi, bool useEnergy)
            {
                _hi = hi;
                _useEnergy = useEnergy;
            }
            public void AddTotals(ProfileConsumer item)
            {
                count++;
                berekendverbruik += item.Qcalc.m3h;
                piekverbruik += item.PeakConsumption.m3h;
                piekverbruik_E += item.Peak_E;
                // The yearly sum uses syc.m3y, while the other flow sums use m3h values.
                jaarverbruik += item.syc.m3y;
                jaarverbruik_E += item.SYC_E;
            }

            public override string ToString()
            {
                IEnergyConverter eConvH = EnergyConverterFactory.CreateConvertor(EnergyScale.M3, EnergyScale.kW, _hi);

                if (_useEnergy == true)
                {
                    // In energy mode the peak and yearly sums switch to the _E totals. The
                    // calculated value berekendverbruik stays in m3h, followed by its kW
                    // conversion.
                    return string.Format(Messages.ProfileConsumerGridView25, count, piekverbruik_E, jaarverbruik_E,
                                                                          berekendverbruik, eConvH.Convert(berekendverbruik));
                }
                else
                {

                    return string.Format(Messages.ProfileConsumerGridView23, count, piekverbruik, jaarverbruik,
                                                                          berekendverbruik, eConvH.Convert(berekendverbruik));
                }
            }
        }
        #endregion Nested type: ProfileConsumerTotals

        #region Nested type: StationTotals
        /// <summary>
        /// Sums station figures from qmax and calculated capacity without negation, unlike
        /// CompressorTotals, which negates qmin.
        /// </summary>
        private class StationTotals
        {
            private readonly double _hi;
            private readonly bool _useEnergy;
            private int count;
            private double totalCalculatedCapacity;
            private double totalCapacity;
            private double totalCapacity_E;

            public StationTotals(double hi, bool useEnergy)
            {
                _hi = hi;
                _useEnergy = useEnergy;
            }

            public void AddTotals(Station item)
            {
                count++;
                totalCapacity += item.qmax.m3h;
                totalCapacity_E += item.Qmax_E;
                totalCalculatedCapacity += item.calculatedCapacity.m3h;
            }

            public override string ToString()
            {
                IEnergyConverter eConvH = EnergyConverterFactory.CreateConvertor(EnergyScale.M3, EnergyScale.kW, _hi);

                if (_useEnergy == true)
                {
                    // The layout matches CompressorTotals, but it uses the Station resource
                    // strings and Qmax_E in energy mode.
                    return string.Format(Messages.StationGridView18, count, totalCapacity_E, totalCalculatedCapacity,
                                         eConvH.Convert(totalCalculatedCapacity));
                }
                else
                {

                    return string.Format(Messages.StationGridView15, count, totalCapacity, totalCalculatedCapacity,
                                         eConvH.Convert(totalCalculatedCapacity));
                }
            }
        }
        #endregion Nested type: StationTotals

        #region Nested type: SupplierTotals
        /// <summary>
        /// Totals ProfileConsumer items as suppliers. Every figure is negated, so a Qcalc of -200
        /// m3h adds 200 to berekendelevering.
        /// </summary>
        private class SupplierTotals
        {
            private readonly double _hi;
            private readonly bool _useEnergy;
            private int count;
            private double pieklevering;
            private double pieklevering_E;
            private double berekendelevering;
            private double jaarlevering;
            private double jaarlevering_E;

            public SupplierTotals(double hi, bool useEnergy)
            {
                _hi = hi;
                _useEnergy = useEnergy;
            }

            public void AddTotals(ProfileConsumer item)
            {
                count++;
                berekendelevering += item.Qcalc.m3h * -1;
                pieklevering += item.PeakConsumption.m3h * -1;
                pieklevering_E += item.Peak_E * -1;
                jaarlevering += item.syc.m3y * -1;
                jaarlevering_E += item.SYC_E * -1;
            }

            public override string ToString()
            {
                // Only berekendelevering, after negation, is converted to kW.
                IEnergyConverter eConvH = EnergyConverterFactory.CreateConvertor(EnergyScale.M3, EnergyScale.kW, _hi);

                if (_useEnergy == true)
                {
                    // In energy mode the peak and yearly sums switch to the negated _E totals. The
                    // calculated delivery is shown in both branches.
                    return string.Format(Messages.SupplierGridView04, count, pieklevering_E, jaarlevering_E,
                                                                          berekendelevering, eConvH.Convert(berekendelevering));
                }
                else
                {
                    return string.Format(Messages.SupplierGridView01, count, pieklevering, jaarlevering,
                                                                          berekendelevering, eConvH.Convert(berekendelevering));
                }
            }
        }
        #endregion Nested type: SupplierTotals

        #region Nested type: ValveTotals
        /// <summary>
        /// Only counts valves. The item is not read.
        /// </summary>
        private class ValveTotals
        {
            private int count;

            public void AddTotals(Valve item)
            {
                count++;
            }

            public override string ToString()
            {
                return string.Format(Messages.ValveGridView03, count);
            }
        }
        #endregion Nested type: ValveTotals

        /// <summary>
        /// Toggles validation of the valve name field from its checkbox. Errors are reported
        /// through the epPipeline provider.
        /// </summary>
        private void chkValveName_CheckedChanged(object sender, EventArgs e)
        {
            SetValidation(edtValveName, chkValveName, epPipeline);
        }

        /// <summary>
        /// Same as the name handler, applied to the valve state combo box.
        /// </summary>
        private void chkValveState_CheckedChanged(object sender, EventArgs e)
        {
            SetValidation(cbxValveState, chkValveState, epPipeline);
        }

        /// <summary>
        /// With exactly one row the selection cannot move to another row, so clicking may not raise
        /// SelectionChanged. The handler is therefore called directly. With zero rows or more than
        /// one row, nothing is done here.
        /// </summary>
        private void dgvValves_Click(object sender, EventArgs e)
        {
            if (dgvValves.RowCount == 1)
            {
                dgvValves_SelectionChanged(sender, e);
            }
        }
    }
}
