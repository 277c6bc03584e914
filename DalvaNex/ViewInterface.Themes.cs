/*
 * Sets the display theme for each object in every subgrid of MyGrid: consumers, profile consumers,
 * stations and pipelines. Each object gets a ThemeObject value, a ThemeColor from the Theme's
 * GetColor mapping, and a ThemeString label, with pipelines also getting per-end node colors and
 * strings. Most setters follow one pattern: objects in the active subgrid get values from the
 * chosen quantity, and objects in other subgrids are reset through the SetDefault helpers or
 * inline open/closed station colors. SyncThemes fixes the colors of categorical themes, and
 * RefreshThemes runs sync, update and paint in that order. The matrix helpers keep the world
 * transform and its inverse in step.
 */
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Newtonsoft.Json;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Linq;

namespace DalvaNex
{
    public static partial class ViewInterface
    {
        #region Theme colorings
        /// <summary>
        /// Colors both the profile consumers and the plain consumers of the active subgrid by
        /// Qcalc. The color uses the value in the theme's own unit (th.Unit cast to a flow unit),
        /// while the label is formatted in the view's flow units, so the color scale and the text
        /// can be in different units. Consumers of all other subgrids get their default colors and
        /// empty labels.
        /// </summary>
        private static void SetCTotalConsumption(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == MyGrid.ActiveSubGrid)
                {
                    foreach (ProfileConsumer profileConsumer in sg.ProfileConsumers)
                    {
                        // ThemeObject holds the same Qcalc value that drives the color and the
                        // text, so later code reading ThemeObject sees the quantity behind the
                        // color.
                        profileConsumer.ThemeObject = profileConsumer.Qcalc;
                        profileConsumer.ThemeColor = th.GetColor(profileConsumer.Qcalc.GetValueInUnit((Flow.eFlowUnit)th.Unit));
                        profileConsumer.ThemeString = profileConsumer.Qcalc.ToString(Flow.Format(_viewOptions.FlowUnits));
                    }
                    foreach (Consumer consumer in sg.Consumers)
                    {
                        consumer.ThemeObject = consumer.Qcalc;
                        consumer.ThemeColor = th.GetColor(consumer.Qcalc.GetValueInUnit((Flow.eFlowUnit)th.Unit));
                        consumer.ThemeString = consumer.Qcalc.ToString(Flow.Format(_viewOptions.FlowUnits));
                    }
                }
                else
                {
                    SetDefaultConsumerColor(sg);
                    SetDefaultProfileConsumerColor(sg);
                }
            }
        }

        /// <summary>
        /// Like the total-consumption theme but touches only ProfileConsumers. Plain Consumers keep
        /// whatever theme values were last written to them, in every subgrid.
        /// </summary>
        private static void SetCProfileConsumerConsumptionTheme(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == MyGrid.ActiveSubGrid)
                {
                    foreach (ProfileConsumer profileConsumer in sg.ProfileConsumers)
                    {
                        profileConsumer.ThemeObject = profileConsumer.Qcalc;
                        profileConsumer.ThemeColor = th.GetColor(profileConsumer.Qcalc.GetValueInUnit((Flow.eFlowUnit)th.Unit));
                        profileConsumer.ThemeString = profileConsumer.Qcalc.ToString(Flow.Format(_viewOptions.FlowUnits));
                    }
                }
                else
                {
                    SetDefaultProfileConsumerColor(sg);
                }
            }
        }
        /// <summary>
        /// Uses the syc quantity of each profile consumer. Both color and label treat it as a Flow,
        /// so it is converted to th.Unit for the color and formatted with the view's flow units for
        /// the label.
        /// </summary>
        private static void SetCProfileConsumerSYCTheme(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == MyGrid.ActiveSubGrid)
                {
                    foreach (ProfileConsumer profileConsumer in sg.ProfileConsumers)
                    {
                        profileConsumer.ThemeObject = profileConsumer.syc;
                        profileConsumer.ThemeColor = th.GetColor(profileConsumer.syc.GetValueInUnit((Flow.eFlowUnit)th.Unit));
                        profileConsumer.ThemeString = profileConsumer.syc.ToString(Flow.Format(_viewOptions.FlowUnits));
                    }
                }
                else
                {
                    SetDefaultProfileConsumerColor(sg);
                }
            }
        }
        /// <summary>
        /// Same flow as the syc theme, but driven by PeakConsumption. Other subgrids fall back to
        /// the default profile consumer color, which itself depends on PeakConsumption and syc
        /// being negative.
        /// </summary>
        private static void SetCProfileConsumerPeakTheme(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == MyGrid.ActiveSubGrid)
                {
                    foreach (ProfileConsumer profileConsumer in sg.ProfileConsumers)
                    {
                        profileConsumer.ThemeObject = profileConsumer.PeakConsumption;
                        profileConsumer.ThemeColor = th.GetColor(profileConsumer.PeakConsumption.GetValueInUnit((Flow.eFlowUnit)th.Unit));
                        profileConsumer.ThemeString = profileConsumer.PeakConsumption.ToString(Flow.Format(_viewOptions.FlowUnits));
                    }
                }
                else
                {
                    SetDefaultProfileConsumerColor(sg);
                }
            }
        }
        /// <summary>
        /// Colors only the plain Consumers of the active subgrid by Qcalc. ProfileConsumers are not
        /// touched in any subgrid.
        /// </summary>
        private static void SetCGVConsumptionTheme(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == MyGrid.ActiveSubGrid)
                {
                    foreach (Consumer consumer in sg.Consumers)
                    {
                        consumer.ThemeObject = consumer.Qcalc;
                        consumer.ThemeColor = th.GetColor(consumer.Qcalc.GetValueInUnit((Flow.eFlowUnit)th.Unit));
                        consumer.ThemeString = consumer.Qcalc.ToString(Flow.Format(_viewOptions.FlowUnits));
                    }
                }
                else
                {
                    SetDefaultConsumerColor(sg);
                }
            }
        }
        /// <summary>
        /// Resets consumers and profile consumers in every subgrid, the active one included, to the
        /// default colors and empty labels.
        /// </summary>
        private static void SetCNoneTheme(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                SetDefaultConsumerColor(sg);
                SetDefaultProfileConsumerColor(sg);
            }
        }

        /// <summary>
        /// First resets every station in every subgrid to its open or closed draw color with no
        /// object or label. Then, for the active subgrid, it paints the stations named in the CML
        /// station results by their ML value. The reset must come first: active-subgrid stations
        /// without a result keep the default look rather than a stale value.
        /// </summary>
        private static void SetSMLTheme(Theme th, string fs)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                foreach (Station st in sg.Stations)
                {
                    st.ThemeObject = null;
                    st.ThemeColor = st.State == Station.eStationState.open ? drawSettings.StationOpenColor : drawSettings.StationClosedColor;
                    st.ThemeString = null;
                }
                // A null cmlResults means no CML run exists for the subgrid. Its stations stay at
                // the defaults set just above.
                if (sg == ActiveSubgrid && sg.cmlResults != null)
                {
                    foreach (CML.StationResult CMLResult in sg.cmlResults.Stations)
                    {
                        // Idx is the station object the result refers to. Its theme fields are
                        // written directly, so the station in the subgrid shows the result.
                        CMLResult.Idx.ThemeObject = CMLResult.ML;
                        CMLResult.Idx.ThemeColor = th.GetColor(CMLResult.ML);
                        CMLResult.Idx.ThemeString = CMLResult.ML.ToString(fs);
                    }
                }
            }
        }
        /// <summary>
        /// Same reset-then-paint order as the ML theme, but driven by the CML value. Color and
        /// label are read back from ThemeObject through an unboxing cast, which only succeeds when
        /// CML is stored as a double.
        /// </summary>
        private static void SetSCMLTheme(Theme th, string fs)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                foreach (Station st in sg.Stations)
                {
                    st.ThemeObject = null;
                    st.ThemeColor = st.State == Station.eStationState.open ? drawSettings.StationOpenColor : drawSettings.StationClosedColor;
                    st.ThemeString = null;
                }
                if (sg == ActiveSubgrid && sg.cmlResults != null)
                {
                    foreach (CML.StationResult CMLResult in sg.cmlResults.Stations)
                    {
                        CMLResult.Idx.ThemeObject = CMLResult.CML;
                        CMLResult.Idx.ThemeColor = th.GetColor((double)CMLResult.Idx.ThemeObject);
                        CMLResult.Idx.ThemeString = ((double)CMLResult.Idx.ThemeObject).ToString(fs);
                    }
                }
            }
        }

        /// <summary>
        /// Runs over every subgrid, with no active-subgrid check. A station whose calculated inlet
        /// pressure is at least its pin value gets the theme's MinColor, and any station below pin
        /// gets MaxColor. A station with calculatedPin exactly equal to pin counts as sufficient
        /// and gets MinColor. No value or label is stored.
        /// </summary>
        private static void SetSInletPressureToLowTheme(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                foreach (Station st in sg.Stations)
                {
                    st.ThemeObject = null;
                    st.ThemeString = null;
                    st.ThemeColor = st.calculatedPin >= st.pin ? th.Colors.MinColor : th.Colors.MaxColor;
                }
            }
        }
        /// <summary>
        /// For the active subgrid, stores a clone of calculatedPin as ThemeObject. Color comes from
        /// that pressure in the theme's unit, and the label uses the view's pressure units.
        /// Stations elsewhere go back to plain open/closed colors.
        /// </summary>
        private static void SetSInletPressureTheme(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == ActiveSubgrid)
                {
                    foreach (Station st in sg.Stations)
                    {
                        st.ThemeObject = st.calculatedPin.Clone();
                        st.ThemeColor = th.GetColor((st.ThemeObject as Pressure).GetValueInUnit((Pressure.ePressureUnit)th.Unit));
                        st.ThemeString = (st.ThemeObject as Pressure).ToString(Pressure.Format(_viewOptions.PressureUnits));
                    }
                }
                else
                {
                    // This open/closed reset is repeated inline in every station theme.
                    // SetSNoneTheme instead handles compressors with their own colors.
                    foreach (Station st in sg.Stations)
                    {
                        st.ThemeObject = null;
                        st.ThemeColor = st.State == Station.eStationState.open ? drawSettings.StationOpenColor : drawSettings.StationClosedColor;
                        st.ThemeString = null;
                    }
                }
            }
        }
        /// <summary>
        /// Same as the inlet pressure theme, but it uses the calculated outlet pressure Pcalc for
        /// value, color and label.
        /// </summary>
        private static void SetSOutletPressureTheme(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == ActiveSubgrid)
                {
                    foreach (Station st in sg.Stations)
                    {
                        st.ThemeObject = st.Pcalc.Clone();
                        st.ThemeColor = th.GetColor((st.ThemeObject as Pressure).GetValueInUnit((Pressure.ePressureUnit)th.Unit));
                        st.ThemeString = (st.ThemeObject as Pressure).ToString(Pressure.Format(_viewOptions.PressureUnits));
                    }
                }
                else
                {
                    foreach (Station st in sg.Stations)
                    {
                        st.ThemeObject = null;
                        st.ThemeColor = st.State == Station.eStationState.open ? drawSettings.StationOpenColor : drawSettings.StationClosedColor;
                        st.ThemeString = null;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the color by the integer value of the station state enum. SyncThemes assigns
        /// this theme's closed and open entries the station draw colors, so after a sync the active
        /// subgrid's colors match the defaults, with StateToStr added as a label.
        /// </summary>
        private static void SetSStateTheme(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == ActiveSubgrid)
                {
                    foreach (Station st in sg.Stations)
                    {
                        st.ThemeObject = null;
                        st.ThemeColor = th.GetColor((int)st.State);
                        st.ThemeString = st.StateToStr;
                    }
                }
                else
                {
                    foreach (Station st in sg.Stations)
                    {
                        st.ThemeObject = null;
                        st.ThemeColor = st.State == Station.eStationState.open ? drawSettings.StationOpenColor : drawSettings.StationClosedColor;
                        st.ThemeString = null;
                    }
                }
            }
        }

        /// <summary>
        /// Colors by the integer of the Limited result enum. SyncThemes maps Error to the
        /// closed-station color, NotPossible to orange, Limited to blue-violet and OK to the
        /// open-station color. LimitedString supplies the label.
        /// </summary>
        private static void SetSLimitedTheme(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == ActiveSubgrid)
                {
                    foreach (Station st in sg.Stations)
                    {
                        st.ThemeObject = null;
                        st.ThemeColor = th.GetColor((int)st.Limited);
                        st.ThemeString = st.LimitedString;
                    }
                }
                else
                {
                    foreach (Station st in sg.Stations)
                    {
                        st.ThemeObject = null;
                        st.ThemeColor = st.State == Station.eStationState.open ? drawSettings.StationOpenColor : drawSettings.StationClosedColor;
                        st.ThemeString = null;
                    }
                }
            }
        }

        /// <summary>
        /// In the active subgrid, stations are colored by calculatedCapacity. Consumers and profile
        /// consumers that feed gas in are also colored by their flow with the sign flipped.
        /// Consumers that are not feeders keep their previous theme values. In other subgrids only
        /// the stations are reset; their consumers are left as they were.
        /// </summary>
        private static void SetSFlowTheme(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == ActiveSubgrid)
                {
                    foreach (Station st in sg.Stations)
                    {
                        st.ThemeObject = st.calculatedCapacity;
                        st.ThemeColor = th.GetColor((st.ThemeObject as Flow).GetValueInUnit((Flow.eFlowUnit)th.Unit));
                        st.ThemeString = (st.ThemeObject as Flow).ToString(Flow.Format(_viewOptions.FlowUnits));
                    }
                    // A consumer is picked by its q being negative, but the shown value comes from
                    // its Qcalc. Profile consumers are picked by IsSupplier instead.
                    List<Consumer> negconsumers = sg.Consumers.FindAll(item => item.q.m3h < 0);
                    foreach (Consumer consumer in negconsumers)
                    {
                        Flow flow = consumer.Qcalc.Clone();
                        // Flips the sign so a feeding consumer lands on the positive part of the
                        // color scale. For example, a Qcalc of -12 m3/h is themed as 12 m3/h.
                        flow.m3h *= -1.0d;
                        consumer.ThemeObject = flow;
                        consumer.ThemeColor = th.GetColor((consumer.ThemeObject as Flow).GetValueInUnit((Flow.eFlowUnit)th.Unit));
                        consumer.ThemeString = (consumer.ThemeObject as Flow).ToString(Flow.Format(_viewOptions.FlowUnits));
                    }
                    List<ProfileConsumer> profileNegconsumers = sg.ProfileConsumers.FindAll(item => item.IsSupplier());
                    foreach (ProfileConsumer consumer in profileNegconsumers)
                    {
                        Flow flow = consumer.Qcalc.Clone();
                        flow.m3h *= -1.0d;
                        consumer.ThemeObject = flow;
                        consumer.ThemeColor = th.GetColor((consumer.ThemeObject as Flow).GetValueInUnit((Flow.eFlowUnit)th.Unit));
                        consumer.ThemeString = (consumer.ThemeObject as Flow).ToString(Flow.Format(_viewOptions.FlowUnits));
                    }
                }
                else
                {
                    foreach (Station st in sg.Stations)
                    {
                        st.ThemeObject = null;
                        st.ThemeColor = st.State == Station.eStationState.open ? drawSettings.StationOpenColor : drawSettings.StationClosedColor;
                        st.ThemeString = null;
                    }
                }
            }
        }

        /// <summary>
        /// Applies to every subgrid, the active one included, and reaches stations through
        /// GetStations and GetCompressors rather than the Stations list. Compressors get their own
        /// open/closed colors. Only color and label are set here; ThemeObject is left as it is.
        /// </summary>
        private static void SetSNoneTheme()
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                foreach (Station station in sg.GetStations())
                {
                    station.ThemeColor = station.State == Station.eStationState.open ? drawSettings.StationOpenColor : drawSettings.StationClosedColor;
                    station.ThemeString = null;
                }
                foreach (Station compressor in sg.GetCompressors())
                {
                    compressor.ThemeColor = compressor.State == Station.eStationState.open ? drawSettings.CompressorOpenColor : drawSettings.CompressorClosedColor;
                    compressor.ThemeString = null;
                }
            }
        }
        /// <summary>
        /// For the active subgrid with CML results, it clears the node strings and then writes each
        /// node result's MLt onto the pipeline ends that touch that node. Other subgrids get the
        /// default pipeline color and empty end strings. Node strings there are not touched.
        /// </summary>
        private static void SetEMLTheme(Theme th, string fs)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == ActiveSubgrid && sg.cmlResults != null)
                {
                    // Clearing first ensures that nodes with no result in this run do not keep a
                    // label from an earlier theme.
                    sg.ResetThemeNodeStrings();
                    foreach (CML.NodeResult CMLResult in sg.cmlResults.Nodes)
                    {
                        // Finds the node at the result's position in the subgrid's qt lookup. When
                        // Find returns null the result is skipped, so nothing is drawn for it.
                        knp knoop = sg.qt.Find(CMLResult.Pos.P, CMLResult.Second);
                        if (knoop != null)
                        {
                            foreach (var pp in knoop.lp)
                            {
                                // The value is the same for every pipeline at this node. It is
                                // read inside the loop only so each end can be colored with it.
                                double tc = CMLResult.MLt;
                                // A pipeline stores its two end nodes as knp1 and knp2. Both
                                // checks are independent, so a pipeline whose two ends are the
                                // same node gets both ends set. A value of 0 is still colored but
                                // gets an empty label.
                                if (pp.knp1 == knoop)
                                {
                                    pp.ThemeNodeColor1 = th.GetColor(tc);
                                    pp.ThemeNodeString1 = tc == 0 ? string.Empty : tc.ToString(fs);
                                }

                                if (pp.knp2 == knoop)
                                {
                                    pp.ThemeNodeColor2 = th.GetColor(tc);
                                    pp.ThemeNodeString2 = tc == 0 ? string.Empty : tc.ToString(fs);
                                }
                            }
                        }
                    }
                }
                else
                {
                    SetDefaultPipelineColor(sg);
                    sg.Pipelines.ForEach(pp => { pp.ThemeString1 = string.Empty; pp.ThemeString2 = string.Empty; });
                }
            }
        }

        /// <summary>
        /// Same node-result walk as the EML theme, but the node value is the customer count times
        /// MLt.
        /// </summary>
        private static void SetECMLTheme(Theme th, string fs)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == ActiveSubgrid && sg.cmlResults != null)
                {
                    sg.ResetThemeNodeStrings();
                    foreach (CML.NodeResult CMLResult in sg.cmlResults.Nodes)
                    {
                        knp knoop = sg.qt.Find(CMLResult.Pos.P, CMLResult.Second);
                        if (knoop != null)
                        {
                            foreach (var pp in knoop.lp)
                            {
                                // For example, 3 customers with an MLt of 0.5 give 1.5. A node
                                // with no customers yields 0, which is colored but left without a
                                // label.
                                double tc = CMLResult.Customers * CMLResult.MLt;
                                if (pp.knp1 == knoop)
                                {
                                    pp.ThemeNodeColor1 = th.GetColor(tc);
                                    pp.ThemeNodeString1 = tc == 0 ? string.Empty : tc.ToString(fs);
                                }

                                if (pp.knp2 == knoop)
                                {
                                    pp.ThemeNodeColor2 = th.GetColor(tc);
                                    pp.ThemeNodeString2 = tc == 0 ? string.Empty : tc.ToString(fs);
                                }
                            }
                        }
                    }
                }
                else
                {
                    SetDefaultPipelineColor(sg);
                    sg.Pipelines.ForEach(pp => { pp.ThemeString1 = string.Empty; pp.ThemeString2 = string.Empty; });
                }
            }
        }
        /// <summary>
        /// Picks the node theme to match the active pipe theme. A pressure pipe theme shows end
        /// pressures, a CML or ML pipe theme shows the matching node results, and any other pipe
        /// theme gives node ends the pipeline's own color with no text. The called setters loop
        /// over every subgrid themselves, and this method also resets the inactive subgrids. It
        /// dereferences ActivePipeTheme's result, so that result must not be null.
        /// </summary>
        private static void SetENodesTheme(Theme th, string fs)
        {
            Theme a = ActivePipeTheme();
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == ActiveSubgrid)
                {
                    if (a.ThemeCategory == Theme.eThemeCategory.LPressure)
                    {
                        SetEPressureTheme();
                    }
                    else if (a.ThemeCategory == Theme.eThemeCategory.LCML)
                    {
                        // Uses the ECML theme's own color scale, looked up by category, rather
                        // than the th passed in.
                        SetECMLTheme(ThemeByIdx(Theme.eThemeCategory.ECML), fs);
                    }
                    else if (a.ThemeCategory == Theme.eThemeCategory.LML)
                    {
                        SetEMLTheme(ThemeByIdx(Theme.eThemeCategory.EML), fs);
                    }
                    else
                    {
                        // Node ends copy the pipeline's current ThemeColor. The pipe theme
                        // therefore has to be applied before this for node and line colors to
                        // agree.
                        foreach (Pipeline pp in sg.Pipelines)
                        {
                            pp.ThemeNodeColor1 = pp.ThemeColor;
                            pp.ThemeNodeColor2 = pp.ThemeColor;
                            pp.ThemeNodeString1 = string.Empty;
                            pp.ThemeNodeString2 = string.Empty;
                        }
                    }
                }
                else
                {
                    SetDefaultPipelineColor(sg);
                }
            }
        }
        /// <summary>
        /// Always uses the LPressure theme's scale. Each pipeline end is colored by its remaining
        /// pressure in the view's pressure units, where most setters use th.Unit. Requires
        /// ActiveSubgrid to be non-null, since its Pipelines are read directly. Other subgrids are
        /// reset to the default pipeline color.
        /// </summary>
        private static void SetEPressureTheme()
        {
            Theme th = ThemeByIdx(Theme.eThemeCategory.LPressure);
            foreach (Pipeline pp in ActiveSubgrid.Pipelines)
            {
                pp.ThemeNodeColor1 = th.GetColor(pp.remainingPressure1.GetValueInUnit(_viewOptions.PressureUnits));
                pp.ThemeNodeColor2 = th.GetColor(pp.remainingPressure2.GetValueInUnit(_viewOptions.PressureUnits));
                pp.ThemeNodeString1 = pp.remainingPressure1.ToString(Pressure.Format(_viewOptions.PressureUnits));
                pp.ThemeNodeString2 = pp.remainingPressure2.ToString(Pressure.Format(_viewOptions.PressureUnits));
            }
            foreach (SubGrid sg in MyGrid.SubGrids.Where(s => s != ActiveSubgrid))
            {
                SetDefaultPipelineColor(sg);
            }
        }
        /// <summary>
        /// Does nothing without an active subgrid. Otherwise it recomputes each node's customer
        /// count nc with the grid's capacity options. Both limits being zero is taken as unset and
        /// passed to ResetLimits. The counts are computed before that call runs. Ends with no node
        /// are skipped, so they keep their earlier values.
        /// </summary>
        private static void SetNumberOfCustomersTheme(Theme th)
        {
            if (ActiveSubgrid == null) return;
            ActiveSubgrid.DetermineNumberOfCustomersOnNode(MyGrid.CapacityOptions);
            if (th.MaxValue == 0 && th.MinValue == 0)
            {
                ResetLimits(th);
            }

            foreach (Pipeline pp in ActiveSubgrid.Pipelines)
            {
                // nc is cast to double for the color scale, while its plain ToString is used as
                // the label.
                if ((pp.knp1 != null)) { pp.ThemeNodeColor1 = th.GetColor((double)pp.knp1.nc); pp.ThemeNodeString1 = pp.knp1.nc.ToString(); }

                if ((pp.knp2 != null)) { pp.ThemeNodeColor2 = th.GetColor((double)pp.knp2.nc); pp.ThemeNodeString2 = pp.knp2.nc.ToString(); }
            }
            foreach (SubGrid sg in MyGrid.SubGrids.Where(s => s != ActiveSubgrid))
            {
                SetDefaultPipelineColor(sg);
            }
        }
        /// <summary>
        /// Stores the design-diameter difference as a boxed int and colors by it. SyncThemes fixes
        /// larger to red, smaller to blue and same to green. The label comes from
        /// StrDesignDifference.
        /// </summary>
        private static void SetLDesignDifferenceTheme(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == ActiveSubgrid)
                {
                    foreach (Pipeline pp in sg.Pipelines)
                    {
                        Pipeline.eDesignDifference x = pp.DesignDiameterDifference();
                        pp.ThemeObject = (int)x;
                        pp.ThemeColor = th.GetColor((int)x);
                        pp.ThemeString = pp.StrDesignDifference();
                    }
                }
                else
                {
                    SetDefaultPipelineColor(sg);
                }
            }
        }
        /// <summary>
        /// Resets the pipelines of every subgrid, the active one included, before painting. In the
        /// active subgrid, only pipelines named by a CML main result get the ML color and label.
        /// The rest keep the subgrid color.
        /// </summary>
        private static void SetLMLTheme(Theme th, string fs)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                SetDefaultPipelineColor(sg);
                if (sg == ActiveSubgrid && sg.cmlResults != null)
                {
                    foreach (CML.MainResult CMLResult in sg.cmlResults.Mains)
                    {
                        CMLResult.Idx.ThemeObject = CMLResult.ML;
                        CMLResult.Idx.ThemeColor = th.GetColor(CMLResult.ML);
                        CMLResult.Idx.ThemeString = CMLResult.ML.ToString(fs);
                    }
                }
            }
        }

        /// <summary>
        /// Same reset-then-paint order as the ML line theme, but it shows the CML value of each
        /// main result.
        /// </summary>
        private static void SetLCMLTheme(Theme th, string fs)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                SetDefaultPipelineColor(sg);
                if (sg == ActiveSubgrid && sg.cmlResults != null)
                {
                    foreach (CML.MainResult CMLResult in sg.cmlResults.Mains)
                    {
                        CMLResult.Idx.ThemeObject = CMLResult.CML;
                        CMLResult.Idx.ThemeColor = th.GetColor(CMLResult.CML);
                        CMLResult.Idx.ThemeString = CMLResult.CML.ToString(fs);
                    }
                }
            }
        }
        /// <summary>
        /// Colors active-subgrid pipelines by construction year, bucketed into as many bands as the
        /// theme has labels. When both limits are zero, ResetLimits is called; because the check
        /// sits inside the loop, it runs before the first pipeline's bucket is computed.
        /// </summary>
        private static void SetLAgeTheme(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == ActiveSubgrid)
                {
                    foreach (Pipeline pp in sg.Pipelines)
                    {
                        pp.ThemeObject = pp.year;
                        if (th.MaxValue == 0 && th.MinValue == 0)
                        {
                            ResetLimits(th);
                        }
                        // Band index is floor(labels × (year − min + 0.5) / (max − min + 1)),
                        // computed in double arithmetic. For example, with 5 labels and years
                        // 1960–2019 (60 years): 1990 gives floor(5 × 30.5 / 60) = 2, 1960 gives 0
                        // and 2019 gives 4. Years outside the range give indices below 0 or at
                        // least the label count.
                        pp.ThemeColor = th.GetColor((int)Math.Floor(th.Labels.Count() * (pp.year - (int)th.ValueTypeMin + 0.5) / ((int)th.ValueTypeMax - (int)th.ValueTypeMin + 1)));
                        pp.ThemeString = pp.year.ToString();
                    }
                }
                else
                {
                    SetDefaultPipelineColor(sg);
                }
            }
        }
        /// <summary>
        /// Colors by the integer value of the pipeline state enum and labels with StateToStr.
        /// ThemeObject holds the same integer, boxed.
        /// </summary>
        private static void SetLStateTheme(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == ActiveSubgrid)
                {
                    foreach (Pipeline pp in sg.Pipelines)
                    {
                        pp.ThemeObject = (int)pp.state;
                        pp.ThemeColor = th.GetColor((int)pp.state);
                        pp.ThemeString = pp.StateToStr;
                    }
                }
                else
                {
                    SetDefaultPipelineColor(sg);
                }
            }
        }

        /// <summary>
        /// Colors by the absolute flow in the theme's unit and labels it in the view's flow units.
        /// </summary>
        private static void SetLFlowTheme(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == ActiveSubgrid)
                {
                    foreach (Pipeline pp in sg.Pipelines)
                    {
                        pp.ThemeObject = pp.flowAbs;
                        pp.ThemeColor = th.GetColor((pp.ThemeObject as Flow).GetValueInUnit((Flow.eFlowUnit)th.Unit));
                        pp.ThemeString = (pp.ThemeObject as Flow).ToString(Flow.Format(_viewOptions.FlowUnits));
                    }
                }
                else
                {
                    SetDefaultPipelineColor(sg);
                }
            }
        }
        /// <summary>
        /// Colors by pressure loss per length, computed in the view's pressure and length units.
        /// ThemeObject holds it boxed, so the unboxing casts need PressureLossInUnit to return a
        /// double.
        /// </summary>
        private static void SetLDrukGradientTheme(Theme th, string fs)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == ActiveSubgrid)
                {
                    foreach (Pipeline pp in sg.Pipelines)
                    {
                        pp.ThemeObject = pp.PressureLossInUnit(_viewOptions.PressureUnits, _viewOptions.LengthUnits);
                        pp.ThemeColor = th.GetColor((double)pp.ThemeObject);
                        pp.ThemeString = ((double)pp.ThemeObject).ToString(fs);
                    }
                }
                else
                {
                    SetDefaultPipelineColor(sg);
                }
            }
        }
        /// <summary>
        /// Only writes the end-pressure labels for the active subgrid. Clears ThemeObject and
        /// ThemeString for pipelines in every subgrid. ThemeColor is not set here, so pipelines
        /// keep whatever color they last had.
        /// </summary>
        private static void SetLPressureTheme(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == ActiveSubgrid)
                {
                    foreach (Pipeline pp in sg.Pipelines)
                    {
                        pp.ThemeString1 = pp.remainingPressure1.ToString(Pressure.Format(_viewOptions.PressureUnits));
                        pp.ThemeString2 = pp.remainingPressure2.ToString(Pressure.Format(_viewOptions.PressureUnits));
                    }
                }
                foreach (Pipeline pp in sg.Pipelines)
                {
                    pp.ThemeObject = null;
                    pp.ThemeString = null;
                }
            }
        }
        /// <summary>
        /// Before theming the active subgrid, nodes are built from the pipelines when no station
        /// has a node. All returns true for an empty station list, so a subgrid without stations
        /// rebuilds nodes on every call. ThemeFeed must leave a boxed double in each pipeline's
        /// ThemeObject, because the loop below unboxes it. A value of 0 gets no label.
        /// </summary>
        private static void SetLVoedingTheme(Theme th, string fs)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == MyGrid.ActiveSubGrid)
                {
                    if (sg.Stations.All(ss => ss.node == null)) sg.NodesFromPipelines(MyGrid.CapacityOptions);
                    sg.ThemeFeed(th, SelectedItm);
                    foreach (Pipeline pp in sg.Pipelines)
                    {
                        double val = (double)pp.ThemeObject;
                        pp.ThemeColor = th.GetColor(val);
                        pp.ThemeString = val == 0 ? null : val.ToString(fs);
                    }
                }
                else
                {
                    SetDefaultPipelineColor(sg);
                }
            }
        }
        /// <summary>
        /// ThemeDelayTime fills each pipeline's ThemeObject with a TimeSpan. Limits are reset only
        /// after that, when both are zero. Colors then use the total hours, so 90 minutes counts as
        /// 1.5.
        /// </summary>
        private static void SetLLooptijdTheme(Theme th, string fs)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == MyGrid.ActiveSubGrid)
                {
                    sg.ThemeDelayTime(th);
                    if (th.MaxValue == 0 && th.MinValue == 0) ResetLimits(th);
                    foreach (Pipeline pp in sg.Pipelines)
                    {
                        pp.ThemeColor = th.GetColor(((TimeSpan)pp.ThemeObject).TotalHours);
                    }

                    // The label goes to the end the flow runs toward: end 1 when flow is positive,
                    // otherwise end 2 (zero flow with a nonzero time included). A zero time clears
                    // both end labels, and the middle label is always empty.
                    foreach (Pipeline pp in sg.Pipelines)
                    {
                        TimeSpan x = (TimeSpan)pp.ThemeObject;
                        pp.ThemeString = "";
                        if (x == TimeSpan.Zero)
                        {
                            pp.ThemeString1 = "";
                            pp.ThemeString2 = "";
                        }
                        else if (pp.flow.m3h > 0)
                        {
                            pp.ThemeString1 = x.TotalHours.ToString(fs);
                            pp.ThemeString2 = "";
                        }
                        else
                        {
                            pp.ThemeString2 = x.TotalHours.ToString(fs);
                            pp.ThemeString1 = "";
                        }
                    }
                }
                else
                {
                    SetDefaultPipelineColor(sg);
                }
            }
        }

        /// <summary>
        /// Colors by absolute flow and labels as flow then speed in brackets, both with units, for
        /// example flow "(speed)".
        /// </summary>
        private static void SetLFlowSpeedTheme(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == MyGrid.ActiveSubGrid)
                {
                    foreach (Pipeline pp in sg.Pipelines)
                    {
                        pp.ThemeObject = pp.flowAbs;
                        pp.ThemeColor = th.GetColor((pp.ThemeObject as Flow).GetValueInUnit((Flow.eFlowUnit)th.Unit));
                        pp.ThemeString = pp.flowAbs.ToString(Flow.FormatWithUnit(_viewOptions.FlowUnits)) + " (" + pp.speedAbs.ToString(Velocity.FormatWithUnit(_viewOptions.SpeedUnits)) + ")";
                    }
                }
                else
                {
                    SetDefaultPipelineColor(sg);
                }
            }
        }
        /// <summary>
        /// The reverse of the flow-speed theme: colors by absolute speed in the theme's velocity
        /// unit and labels speed first, then flow in brackets.
        /// </summary>
        private static void SetLSpeedFlowTheme(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == MyGrid.ActiveSubGrid)
                {
                    foreach (Pipeline pp in sg.Pipelines)
                    {
                        pp.ThemeObject = pp.speedAbs;
                        pp.ThemeColor = th.GetColor((pp.ThemeObject as Velocity).GetValueInUnit((Velocity.eVelocityUnit)th.Unit));
                        pp.ThemeString = pp.speedAbs.ToString(Velocity.FormatWithUnit(_viewOptions.SpeedUnits)) + " (" + pp.flowAbs.ToString(Flow.FormatWithUnit(_viewOptions.FlowUnits)) + ")";
                    }
                }
                else
                {
                    SetDefaultPipelineColor(sg);
                }
            }
        }

        /// <summary>
        /// Colors and labels by absolute speed alone. The color uses the theme's velocity unit and
        /// the label uses the view's speed units.
        /// </summary>
        private static void SetLSpeedTheme(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == MyGrid.ActiveSubGrid)
                {
                    foreach (Pipeline pp in sg.Pipelines)
                    {
                        pp.ThemeObject = pp.speedAbs;
                        pp.ThemeColor = th.GetColor((pp.ThemeObject as Velocity).GetValueInUnit((Velocity.eVelocityUnit)th.Unit));
                        pp.ThemeString = (pp.ThemeObject as Velocity).ToString(Velocity.Format(_viewOptions.SpeedUnits));
                    }
                }
                else
                {
                    SetDefaultPipelineColor(sg);
                }
            }
        }
        /// <summary>
        /// Colors by the material diameter in millimetres, regardless of the view's length units.
        /// The label is formatted with fs.
        /// </summary>
        private static void SetLDiametersTheme(Theme th, string fs)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == MyGrid.ActiveSubGrid)
                {
                    foreach (Pipeline pp in sg.Pipelines)
                    {
                        pp.ThemeObject = pp.material.diameter.mm;
                        pp.ThemeColor = th.GetColor(pp.material.diameter.mm);
                        pp.ThemeString = pp.material.diameter.mm.ToString(fs);
                    }
                }
                else
                {
                    SetDefaultPipelineColor(sg);
                }
            }
        }
        /// <summary>
        /// The color is keyed by the material's FamilyName string while the label shows
        /// materialName. Pipelines of different materials in one family therefore share a color but
        /// keep distinct labels.
        /// </summary>
        private static void SetLMaterialTheme(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg == MyGrid.ActiveSubGrid)
                {
                    foreach (Pipeline pp in sg.Pipelines)
                    {
                        pp.ThemeObject = pp.material.FamilyName;
                        pp.ThemeColor = th.GetColor(pp.material.FamilyName);
                        pp.ThemeString = pp.materialName;
                    }
                }
                else
                {
                    SetDefaultPipelineColor(sg);
                }
            }
        }
        /// <summary>
        /// Resets pipelines in every subgrid, the active one included, to the subgrid color. Unlike
        /// SetDefaultPipelineColor, it keeps the material name as the label.
        /// </summary>
        private static void SetLNoneTheme()
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                foreach (Pipeline pp in sg.Pipelines)
                {
                    pp.ThemeObject = null;
                    pp.ThemeColor = sg.color;
                    pp.ThemeString = pp.materialName;
                }
            }
        }
        /// <summary>
        /// The common reset used by most pipeline themes for inactive subgrids. Only the main
        /// object, color and label are cleared; end strings and node strings are left untouched.
        /// </summary>
        private static void SetDefaultPipelineColor(SubGrid sg)
        {
            foreach (Pipeline pp in sg.Pipelines)
            {
                pp.ThemeObject = null;
                pp.ThemeColor = sg.color;
                pp.ThemeString = null;
            }
        }
        /// <summary>
        /// A profile consumer with a negative peak or negative syc is drawn in the negative
        /// profile-consumer color. All others use the normal color. The label becomes an empty
        /// string rather than null.
        /// </summary>
        private static void SetDefaultProfileConsumerColor(SubGrid sg)
        {
            foreach (ProfileConsumer pp in sg.ProfileConsumers)
            {
                pp.ThemeObject = null;
                pp.ThemeColor = (pp.PeakConsumption.m3h < 0) || (pp.syc.m3h < 0) ?
                    drawSettings.NegProfileConsumerColor : drawSettings.ProfileConsumerColor;
                pp.ThemeString = string.Empty;
            }
        }
        /// <summary>
        /// A consumer whose q is below zero gets the negative-consumer color, matching how the flow
        /// theme picks feeding consumers.
        /// </summary>
        private static void SetDefaultConsumerColor(SubGrid sg)
        {
            foreach (Consumer pp in sg.Consumers)
            {
                pp.ThemeObject = null;
                pp.ThemeColor = pp.q.m3h < 0 ?
                    drawSettings.NegConsumerColor : drawSettings.ConsumerColor;
                pp.ThemeString = string.Empty;
            }
        }
        #endregion
        /// <summary>
        /// Marks the limits of every registered theme as not valid. Nothing is recomputed here.
        /// </summary>
        public static void InvalidateThemeLimits()
        {
            foreach (Theme th in Themes)
            {
                th.ValidLimits = false;
            }
        }
        /// <summary>
        /// Brings each theme to its default unit and invalidates the four legend controls so they
        /// repaint. It then pins fixed colors on the categorical themes, with entries indexed by
        /// the integer values of the matching enums.
        /// </summary>
        public static void SyncThemes()
        {
            foreach (Theme th in Themes)
            {
                th.SyncWithDefaultUnit();
            }
            PipeLegenda.Invalidate();
            StationLegenda.Invalidate();
            KnoopLegenda.Invalidate();
            ConsumeLegenda.Invalidate();
            // This local takes DrawSettings.Instance and is used for every station and
            // profile-consumer color assigned below.
            DrawSettings drawSettings = DrawSettings.Instance;
            Theme th_DesignDifference = ThemeByIdx(Theme.eThemeCategory.LDesignDifference);
            th_DesignDifference.SetColor((int)Pipeline.eDesignDifference.larger, Color.Red);
            th_DesignDifference.SetColor((int)Pipeline.eDesignDifference.smaller, Color.Blue);
            th_DesignDifference.SetColor((int)Pipeline.eDesignDifference.same, Color.Green);
            Theme th_SNone = ThemeByIdx(Theme.eThemeCategory.SNone);
            th_SNone.SetColor((int)Station.eStationState.closed, drawSettings.StationClosedColor);
            th_SNone.SetColor((int)Station.eStationState.open, drawSettings.StationOpenColor);
            Theme th_SLimited = ThemeByIdx(Theme.eThemeCategory.SLimited);
            th_SLimited.SetColor((int)Station.eLimitResult.Error, drawSettings.StationClosedColor);
            th_SLimited.SetColor((int)Station.eLimitResult.NotPossible, Color.Orange);
            th_SLimited.SetColor((int)Station.eLimitResult.Limited, Color.BlueViolet);
            th_SLimited.SetColor((int)Station.eLimitResult.OK, drawSettings.StationOpenColor);
            Theme th_SState = ThemeByIdx(Theme.eThemeCategory.SState);
            th_SState.SetColor((int)Station.eStationState.closed, drawSettings.StationClosedColor);
            th_SState.SetColor((int)Station.eStationState.open, drawSettings.StationOpenColor);

            // Index 0 is set to green and index 1 to red.
            Theme th_SInletPressureToLow = ThemeByIdx(Theme.eThemeCategory.SInletPressureToLow);
            th_SInletPressureToLow.SetColor(0, Color.Green);
            th_SInletPressureToLow.SetColor(1, Color.Red);


            // Each consumer theme gets only its index 0 entry set, always to the profile-consumer
            // draw color.
            Theme th_CProfileConsumer = ThemeByIdx(Theme.eThemeCategory.CProfileConsumer);
            th_CProfileConsumer.SetColor(0, drawSettings.ProfileConsumerColor);
            Theme th_CProfileConsumerConsumption = ThemeByIdx(Theme.eThemeCategory.CProfileConsumerConsumption);
            th_CProfileConsumerConsumption.SetColor(0, drawSettings.ProfileConsumerColor);
            Theme th_CProfileConsumerPeak = ThemeByIdx(Theme.eThemeCategory.CProfileConsumerPeak);
            th_CProfileConsumerPeak.SetColor(0, drawSettings.ProfileConsumerColor);
            Theme th_CProfileConsumerSYC = ThemeByIdx(Theme.eThemeCategory.CProfileConsumerSYC);
            th_CProfileConsumerSYC.SetColor(0, drawSettings.ProfileConsumerColor);
            Theme th_CTotalConsumption = ThemeByIdx(Theme.eThemeCategory.CTotalConsumption);
            th_CTotalConsumption.SetColor(0, drawSettings.ProfileConsumerColor);
            Theme th_CGVConsumption = ThemeByIdx(Theme.eThemeCategory.CGVConsumption);
            th_CGVConsumption.SetColor(0, drawSettings.ProfileConsumerColor);
        }
        /// <summary>
        /// Order matters: themes are synced and their fixed colors set before the active themes are
        /// recomputed, and painting comes last so it shows the new values.
        /// </summary>
        public static void RefreshThemes()
        {
            SyncThemes();
            UpdateActiveThemes();
            Paint();
        }
        #region Matrix
        /// <summary>
        /// Keeps _mxWorldInv as the inverse of _mxWorld. It must run after every change to
        /// _mxWorld, as InitMatrix and PanMatrix do, or the two drift apart.
        /// </summary>
        public static void Set_mxWorldInv()
        {
            _mxWorldInv = _mxWorld.Clone();
            _mxWorldInv.Invert();
        }
        private static void InitMatrix()
        {
            // Builds the world matrix from the entries 1 and −1 plus offsets of half the picture
            // box width and height. Size values are ints, so an odd width such as 801 gives an
            // offset of 400.
            _mxWorld = new MatrixD(1.0, 0.0, 0.0, -1.0, MyPictureBox.Size.Width / 2, MyPictureBox.Size.Height / 2);
            Set_mxWorldInv();
        }
        /// <summary>
        /// Shifts the view by the drag vector from ptStart to ptEnd. For example, a drag from
        /// (100,100) to (130,90) translates by (30,−10). Append order adds the shift after the
        /// existing transform.
        /// </summary>
        private static void PanMatrix(PointD ptStart, PointD ptEnd)
        {
            MatrixD mx = _mxWorld.Clone();
            mx.Translate(ptEnd.X - ptStart.X, ptEnd.Y - ptStart.Y, MatrixOrder.Append);
            // The new matrix replaces _mxWorld only after the translation is done, and the inverse
            // is rebuilt right after.
            _mxWorld = mx;
            Set_mxWorldInv();
        }
        #endregion
    }
}
