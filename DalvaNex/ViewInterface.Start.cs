namespace DalvaNex {
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    using GeoObjects;

    using DalvaNex.Properties;

    public static partial class ViewInterface {

        /// <summary>
        /// Sets up the view state that the other pieces read from the start: the settings
        /// singletons, the selection, fence, marking and view-history lists, panning, the zoom
        /// step, the symbol size limits and the themes.
        /// </summary>
        static ViewInterface() {
            _viewOptions = ViewOptions.Instance;
            drawSettings = DrawSettings.Instance;
            _selectedItems = new List<IreneObject>();
            _viewHistory = new List<MatrixD>();
            Fence = new List<GeoPointD>();
            _markedObjects = new Dictionary<IreneObject, Color>();
            panning = new Panning();
            // One step (+1) enlarges the map by a fifth, -1 shrinks it back.
            _zoomFactor = 1 / 1.2f;
            // Node labels are left out once they are wider than 50 m on the map.
            maxTextSize = new Length { m = 50 };
            // Symbols are drawn from 3 up to 30 pixels.
            MinSz = 3;
            MaxSz = 30;
            _snapTolerance = 8;
            _themeNumberOfContinousColors = 17;
            Themes = CreateThemes();
        }

        /// <summary>
        /// One theme per category, at the index of its category number, so that Themes[i] is the
        /// theme of category i. The numbers between the blocks hold invisible place holders. Each
        /// block of 20 starts with its "None" theme active.
        /// </summary>
        private static Theme[] CreateThemes() {
            Theme[] themes = new Theme[(int)Theme.eThemeCategory.CProfileConsumerPeak + 1];
            for (int i = 0; i < themes.Length; i++) {
                themes[i] = new Theme { ThemeCategory = (Theme.eThemeCategory)i, State = Theme.eState.Invisible, Title = string.Empty };
            }
            Theme.eType c = Theme.eType.Continuous, d = Theme.eType.Discrete, f = Theme.eType.DiscreteFixed;
            // Pipelines
            Define(themes, Theme.eThemeCategory.LNone, f, Messages.Theme_00, Messages.Theme_00);
            Define(themes, Theme.eThemeCategory.LMaterial, f, Messages.Theme_01);
            Define(themes, Theme.eThemeCategory.LDiameters, c, Messages.Theme_02);
            Define(themes, Theme.eThemeCategory.LSpeed, c, Messages.Theme_03);
            Define(themes, Theme.eThemeCategory.LSpeedFlow, c, Messages.Theme_04);
            Define(themes, Theme.eThemeCategory.LFlowSpeed, c, Messages.Theme_05);
            Define(themes, Theme.eThemeCategory.LLooptijd, c, Messages.Theme_06);
            Define(themes, Theme.eThemeCategory.LVoeding, d, Messages.Theme_07);
            Define(themes, Theme.eThemeCategory.LPressure, c, Messages.Theme_08);
            Define(themes, Theme.eThemeCategory.LDrukGradient, c, Messages.Theme_09);
            Define(themes, Theme.eThemeCategory.LFlow, c, Messages.Theme_10);
            Define(themes, Theme.eThemeCategory.LState, f, Messages.Theme_11,
                   Pipeline.StateString(Pipeline.eState.InService), Pipeline.StateString(Pipeline.eState.Projected),
                   Pipeline.StateString(Pipeline.eState.Design), Pipeline.StateString(Pipeline.eState.OutOfService));
            Define(themes, Theme.eThemeCategory.LCML, c, Messages.Theme_12);
            Define(themes, Theme.eThemeCategory.LML, c, Messages.Theme_13);
            Define(themes, Theme.eThemeCategory.LAge, d, Messages.Theme_14);
            Define(themes, Theme.eThemeCategory.LDesignDifference, f, "Design difference",
                   Pipeline.eDesignDifference.smaller.ToString(), Pipeline.eDesignDifference.same.ToString(), Pipeline.eDesignDifference.larger.ToString());
            Define(themes, Theme.eThemeCategory.LPT, c, "Concentration");
            // Stations
            Define(themes, Theme.eThemeCategory.SNone, f, Messages.Theme_20,
                   Station.StateString(Station.eStationState.open), Station.StateString(Station.eStationState.closed));
            Define(themes, Theme.eThemeCategory.SFlow, c, Messages.Theme_21);
            Define(themes, Theme.eThemeCategory.SLimited, f, Messages.Theme_22,
                   Station.eLimitResult.OK.ToString(), Station.eLimitResult.Limited.ToString(), Station.eLimitResult.NotPossible.ToString(), Station.eLimitResult.Error.ToString());
            Define(themes, Theme.eThemeCategory.SState, f, Messages.Theme_23,
                   Station.StateString(Station.eStationState.open), Station.StateString(Station.eStationState.closed));
            Define(themes, Theme.eThemeCategory.SOutletPressure, c, Messages.Theme_24);
            Define(themes, Theme.eThemeCategory.SInletPressure, c, Messages.Theme_25);
            Define(themes, Theme.eThemeCategory.SInletPressureToLow, f, Messages.Theme_26, "OK", Messages.Theme_26);
            Define(themes, Theme.eThemeCategory.SCML, c, Messages.Theme_27);
            Define(themes, Theme.eThemeCategory.SML, c, Messages.Theme_28);
            // Nodes
            Define(themes, Theme.eThemeCategory.ENone, f, Messages.Theme_40, Messages.Theme_40);
            Define(themes, Theme.eThemeCategory.ENodes, c, Messages.Theme_41);
            Define(themes, Theme.eThemeCategory.ETolerance, f, Messages.Theme_42, Messages.Theme_42);
            Define(themes, Theme.eThemeCategory.ECML, c, Messages.Theme_43);
            Define(themes, Theme.eThemeCategory.EML, c, Messages.Theme_44);
            Define(themes, Theme.eThemeCategory.ENumberOfConsumers, c, Messages.Theme_67);
            // Consumers
            Define(themes, Theme.eThemeCategory.CNone, f, Messages.Theme_60, Messages.Theme_60);
            Define(themes, Theme.eThemeCategory.CGVConsumption, c, Messages.Theme_61);
            Define(themes, Theme.eThemeCategory.CProfileConsumerConsumption, c, Messages.Theme_62);
            Define(themes, Theme.eThemeCategory.CProfileConsumer, f, Messages.Theme_63);
            Define(themes, Theme.eThemeCategory.CTotalConsumption, c, Messages.Theme_64);
            Define(themes, Theme.eThemeCategory.CProfileConsumerSYC, c, Messages.Theme_65);
            Define(themes, Theme.eThemeCategory.CProfileConsumerPeak, c, Messages.Theme_66);
            return themes;
        }

        /// <summary>
        /// A fixed theme gets one colour per label; the others start with the number of continuous
        /// colours. "None" themes start active, all others inactive.
        /// </summary>
        private static void Define(Theme[] themes, Theme.eThemeCategory category, Theme.eType type, string title, params string[] labels) {
            Theme theme = themes[(int)category];
            theme.Type = type;
            theme.Title = title;
            theme.Labels.AddRange(labels);
            theme.NumberOfColors = type == Theme.eType.DiscreteFixed ? Math.Max(1, labels.Length) : _themeNumberOfContinousColors;
            bool none = category == Theme.eThemeCategory.LNone || category == Theme.eThemeCategory.SNone
                        || category == Theme.eThemeCategory.ENone || category == Theme.eThemeCategory.CNone;
            theme.State = none ? Theme.eState.Active : Theme.eState.Inactive;
        }
    }
}
