using System;
using System.Drawing;

namespace CydaRo.SDK.Drawing
{
	/// <summary>
	/// A color as hue, lightness and saturation.
	/// </summary>
	public struct HLS
	{
		private int m_nAlpha;
		private double m_dHue;			// 0..360
		private double m_dLightness;	// 0..1
		private double m_dSaturation;	// 0..1

		public static HLS FromColor(Color clr)
		{
			HLS hls = new HLS();
			hls.m_nAlpha = clr.A;
			hls.m_dHue = clr.GetHue();
			hls.m_dLightness = clr.GetBrightness();
			hls.m_dSaturation = clr.GetSaturation();
			return hls;
		}

		public double SaturationPercent
		{
			get { return m_dSaturation * 100.0; }
			set { m_dSaturation = Math.Max(0.0, Math.Min(100.0, value)) / 100.0; }
		}

		public Color Color
		{
			get
			{
				double dR, dG, dB;

				if (m_dSaturation == 0.0)
				{
					dR = dG = dB = m_dLightness;
				}
				else
				{
					double dQ = (m_dLightness < 0.5) ? m_dLightness * (1.0 + m_dSaturation) : m_dLightness + m_dSaturation - m_dLightness * m_dSaturation;
					double dP = 2.0 * m_dLightness - dQ;
					double dH = m_dHue / 360.0;

					dR = HueToRgb(dP, dQ, dH + 1.0 / 3.0);
					dG = HueToRgb(dP, dQ, dH);
					dB = HueToRgb(dP, dQ, dH - 1.0 / 3.0);
				}

				return Color.FromArgb(m_nAlpha, ToByte(dR), ToByte(dG), ToByte(dB));
			}
		}

		private static double HueToRgb(double dP, double dQ, double dT)
		{
			if (dT < 0.0)
				dT += 1.0;
			if (dT > 1.0)
				dT -= 1.0;
			if (dT < 1.0 / 6.0)
				return dP + (dQ - dP) * 6.0 * dT;
			if (dT < 0.5)
				return dQ;
			if (dT < 2.0 / 3.0)
				return dP + (dQ - dP) * (2.0 / 3.0 - dT) * 6.0;
			return dP;
		}

		private static int ToByte(double dValue)
		{
			return (int)Math.Round(Math.Max(0.0, Math.Min(1.0, dValue)) * 255.0);
		}
	}
}
