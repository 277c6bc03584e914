namespace ZaldeRex
{
    using global::ZaldeRex.CML;
    using global::ZaldeRex.Enums;
    using global::ZaldeRex.Model;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Einzelner Abgangsverbrauch, Name in Serie (negativer Verbrauch als Einspeisung im Sinne der Höflichkeit!)
    /// </summary>
    public class ProfileConsumer : BaseIreneObject, IProfileConsumer
    {
        public DateTime _timestamp; // Zeitpunkt der letzten Aktualisierung des Datensatzes
        public string _pipelineId; // aktuell zugeordnete Pipeline, kann auch ein Pipesplit oder Bogen sein
        public GeoPointD _connection; // Hausanschlusspunkt
        public double _esyc_kWhy; // Coupler.js => Esyc_kWhy (KV.js)
        public double _qsyc_m3y; // GI2NET: Qsyc_m3y
        private eConnectionState _connectionState;
        private IProfile _flowProfile;
        private IProfile _pressureProfile;
        private ILargeCustomerDefinition _largeCustomerDefinition;
        private double _qpeak_m3h; // GI2NET: Qpeak_m3h
        private double _epeak_kW; // GI2NET: Epeak_kW
        private double _pmax_Pa;
        private eStationState _state;
        private uint _sidx;
        private IProfileConsumerResult _calc;

        /// <summary>
        /// Angeschlossener Punkt (explizit wegen ggfs. anders verlaufender Versorgungsleitung)
        /// </summary>
        public GeoPointD Connection
        {
            get => _connection;
            set => SetProperty(ref _connection, value);
        }

        /// <summary>
        /// Energiemenge kWh/y im Jahressynchronmaximum (Vorsicht: KV-Daten lt. DVGW-DW35 sind J MWh/y!!)
        /// </summary>
        public double Esyc_kWhy
        {
            get => _esyc_kWhy;
            set => SetProperty(ref _esyc_kWhy, value);
        }

        /// <summary>
        /// Erstellt einen tiefen Klon ohne Teilnetz-Referenz
        /// </summary>
        /// <returns></returns>
        internal IProfileConsumer DeepCloneWithoutResults(SubGridDictionaries subGridCloneDictionaries)
        {
            // Memberwise copy, then the profile and customer references are looked up in the new
            // subnetwork's tables.
            ProfileConsumer clone = (ProfileConsumer)MemberwiseClone();
            SetFlowProfileClone(clone, subGridCloneDictionaries);
            SetPressureProfileClone(clone, subGridCloneDictionaries);
            SetLargeCustomerDefinitionClone(clone, subGridCloneDictionaries);
            // Results belong to the source network's last calculation and are dropped from the
            // clone.
            clone._calc = null;
            return clone;
        }

        private void SetFlowProfileClone(ProfileConsumer clone, SubGridDictionaries subGridCloneDictionaries)
        {
            if (_flowProfile != null)
            {
                // If the profile's Idx is not in the table, TryGetValue sets the clone's field to
                // null instead of keeping the source profile.
                subGridCloneDictionaries.FlowProfileDict.TryGetValue(_flowProfile.Idx, out clone._flowProfile);
            }
        }

        private void SetPressureProfileClone(ProfileConsumer clone, SubGridDictionaries subGridCloneDictionaries)
        {
            if (_pressureProfile != null)
            {
                // Same as the flow profile: a missing Idx leaves the clone without a pressure
                // profile.
                subGridCloneDictionaries.PressureProfileDict.TryGetValue(_pressureProfile.Idx, out clone._pressureProfile);
            }
        }

        private void SetLargeCustomerDefinitionClone(ProfileConsumer clone, SubGridDictionaries subGridCloneDictionaries)
        {
            if (_largeCustomerDefinition != null)
            {
                // A missing Idx leaves the clone without a load case assignment.
                subGridCloneDictionaries.LargeCustomerDict.TryGetValue(_largeCustomerDefinition.Idx, out clone._largeCustomerDefinition);
            }
        }

        /// <summary>
        /// Anschlusszustand jetzt eView
        /// </summary>
        public eConnectionState ConnectionState // Anschlusszustand (triggert eView-Änderung)
        {
            get => _connectionState;
            set => SetProperty(ref _connectionState, value);
        }

        /// <summary>
        /// Flussprofil
        /// </summary>
        public IProfile FlowProfile
        {
            get => _flowProfile;
            set => SetProperty(ref _flowProfile, value);
        }

        /// <summary>
        /// Druckprofil
        /// </summary>

        public IProfile PressureProfile
        {
            get => _pressureProfile;
            set => SetProperty(ref _pressureProfile, value);
        }

        /// <summary>
        /// Lastfallzuordnung
        /// </summary>

        public ILargeCustomerDefinition LargeCustomerDefinition
        {
            get => _largeCustomerDefinition;
            set => SetProperty(ref _largeCustomerDefinition, value);
        }

        /// <summary>
        /// Spitzenlast (neg. für Einspeisungen, in m³ i.N. = Nm³/h oder Nl/min !!)
        /// </summary>
        public double Qpeak_m3h
        {
            get => _qpeak_m3h;
            set => SetProperty(ref _qpeak_m3h, value);
        }

        /// <summary>
        /// Spitzenlast (neg. für Einspeisungen) - Alternative zu Qpeak_m3h
        /// </summary>
        public double Epeak_kW
        {
            get => _epeak_kW;
            set => SetProperty(ref _epeak_kW, value);
        }

        public double Pmax_Pa
        {
            get => _pmax_Pa;
            set => SetProperty(ref _pmax_Pa, value);
        }

        /// <summary>
        /// Auf-/zu/stelllisiert (eine Stelllisierung gilt für den ganzen SubGrid)
        /// </summary>

        public eStationState State
        {
            get => _state;
            set => SetProperty(ref _state, value);
        }

        /// <summary>
        /// Spezielle sidx für Kompressor (mit zwei Eingangsknoten), ansonsten 0
        /// </summary>
        public uint Sidx
        {
            get => _sidx;
            set => SetProperty(ref _sidx, value);
        }

        /// <summary>
        /// Ergebnisse der letzten Berechnung
        /// </summary>
        public IProfileConsumerResult Calc
        {
            get => _calc;
            set => SetProperty(ref _calc, value);
        }

        /// <summary>
        /// Hausanschluss ist Einspeiser?
        /// </summary>
        public bool IsSupplier
        {
            get
            {
                // A negative peak always means feed-in; a negative annual volume only counts when
                // a maximum pressure above zero is set.
                if (Qpeak_m3h < 0d ||
                    (Qsyc_m3y < 0d && Pmax_Pa > 0d))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Hausanschluss ist Einspeiser negiert
        /// </summary>
        public bool IsConsumer => !IsSupplier;

        /// <summary>
        /// Bemessungsstrom in m³/h i.N. (lt. DVGW von 3001 hPa und 15°C)
        /// </summary>
        /// <remarks>bei fehlendem Qpeak, z.B. sofortige Umrechnung von Qsyc_m3y</remarks>
        public double Q_m3h
        {
            get
            {
                // An exact zero peak counts as unset and falls back to the annual volume.
                if (_qpeak_m3h != 0d)
                {
                    return _qpeak_m3h;
                }
                else
                {
                    // ohne Qsyc_m3y Null zurück
                    return Qsyc_m3y / 8760d;
                }
            }
        }

        /// <summary>
        /// Zeitstempel (wann wurde pc zuletzt upgedatet)
        /// </summary>

        public DateTime Timestamp
        {
            get => _timestamp;
            set => SetProperty(ref _timestamp, value);
        }

        /// <summary>
        /// Pipeline-ID
        /// </summary>

        public string PipelineId
        {
            get => _pipelineId;
            set => SetProperty(ref _pipelineId, value);
        }

        /// <summary>
        /// Produzierter/verbrauchter Volumenstrom im Jahressynchronmaximum (neg. für Einspeisungen)
        /// </summary>
        public double Qsyc_m3y // NET QSYC
        {
            get => _qsyc_m3y;
            set => SetProperty(ref _qsyc_m3y, value);
        }

        /// <summary>
        /// Vergleich der Codes in Hausanschlüssen
        /// </summary>
        public class EanComparer : IComparer<IProfileConsumer>
        {
            public int Compare(IProfileConsumer pc1, IProfileConsumer pc2)
            {
                // Orders by Code with CompareTo; throws if pc1 or its Code is null.
                return pc1.Code.CompareTo(pc2.Code);
            }
        }

    }
}
