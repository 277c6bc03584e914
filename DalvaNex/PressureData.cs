/*
 * One pressure measurement with time, location, temperature and pressure, plus optimizer-filled
 * binned temperature, calculated pressure and nearest knp.
 */
using DalvaNex.GeoObjects;
using System;

namespace DalvaNex
{
    public class PressureData
    {
        public DateTime DT {get; set;}
        public GeoPointD L {get; set;}
        public Temperature Tmeas { get; set; }
        public Pressure Pmeas { get; set; }
        public Temperature Tdisc { get; set; }
        public Pressure Pcalc { get; set; }
        public knp n { get; set; }
    }
}
