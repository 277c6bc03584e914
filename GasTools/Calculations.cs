using System;
namespace GasTools
{
    public static class Calculations
    {
        /// <summary>
        /// Calcular el estimado del factor de compresibilidad Z del gas natural de la red
        /// </summary>
        /// <param name="pmax"> Presion de salida </param>
        /// <param name="pmin"> Presion de entrada </param>
        /// <returns> Valor estimado del factor de compresibilidad [z] </returns>
        public static double CompressibilityFactor(double pmax, double pmin)
        {
            // Linear estimate in the mean pressure. A mean of 1.556 gives z ≈ 1 − 0.00327 =
            // 0.9967.
            return 1 - 0.0021 * PressureMean(pmax, pmin);
        }

        /// <summary>
        /// Calcular el valor mas exacto del factor de compresibilidad Z del gas natural a partir de la presion media.
        /// </summary>
        /// <param name="Tc"> Temperatura critica </param>
        /// <param name="Pc"> Presion critica </param>
        /// <param name="T"> Temperatura ambiente </param>
        /// <param name="P"> Presion media </param>
        /// <returns> Valor del factor de compresibilidad </returns>
        public static double CompressibilityFactor(double Tc,double Pc, double T, double P)
        {
            // Redlich-Kwong constants, about 0.42748·R² for a and 0.08664·R for b, with R = 8.314
            // J/(mol·K).
            double A = 1.0 / 9 / (Math.Pow(2, 1.0 / 3) - 1) * 8.314 * 8.314;
            double B = (Math.Pow(2, 1.0 / 3) - 1) / 3 * 8.314;
            double V = .022;
            double P2;
            do
            {
                double aa = A * Math.Pow(Tc, 2.5) / Pc;
                double b = B * Tc / Pc;
                P2 = 8.314 * T / (V - b) - aa / Math.Sqrt(T) / V / (V + b);
                // If the volume gives too high a pressure, it is scaled up, and the reverse, until
                // P2 is within 0.1% of P.
                V = V * (P2 / P);
            } while (Math.Abs(P2 / P - 1) >0.001);
            // z = PV/RT from the converged molar volume.
            return P * V / 8.314 / T;
        }

        /// <summary>
        /// Calcular el valor mas exacto del factor de compresibilidad Z del gas natural a parir de las presiones maxima y minima del tramo analizado.
        /// </summary>
        /// <param name="Tc"> Temperatura critica </param>
        /// <param name="Pc"> Presion critica </param>
        /// <param name="T"> Temperatura ambiente </param>
        /// <param name="Pmax"> Presion de salida </param>
        /// <param name="Pmin"> Presion de entrada </param>
        /// <returns> Valor del factor de compresibilidad </returns>
        public static double CompressibilityFactor(double Tc, double Pc, double T, double Pmax, double Pmin)
        {
            // The section's mean pressure stands in for its single pressure.
            return CompressibilityFactor(Tc, Pc, T, PressureMean(Pmax, Pmin));
        }

        private static double PressureMean(double pmax, double pmin)
        {
            // Mean pressure over the section, 2/3·(pmax³−pmin³)/(pmax²−pmin²). For example, pmax=2
            // and pmin=1 give 2/3·7/3 ≈ 1.556. Equal pressures give that pressure as the mean.
            if (pmax == pmin) return pmax;
            return 2.0 / 3.0 * (Math.Pow(pmax, 3) - Math.Pow(pmin, 3)) / (Math.Pow(pmax, 2) - Math.Pow(pmin, 2));
        }
    }
}
