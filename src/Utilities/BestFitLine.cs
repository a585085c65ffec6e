/*
 * Fits a straight line to a set of pixels by their principal axis: the direction along which the
 * points spread the most, found from their centred second moments. Unlike a fit of y on x this
 * also gives a vertical line. Points are added as (column, row), with rows counted downward as in
 * a bitmap; GetAngle measures the line counter-clockwise from the x axis as seen on the screen,
 * in whole degrees from 0 to 179, so a horizontal stroke gives about 0 (or just under 180), a
 * vertical one about 90, and a stroke rising to the right ("/") about 45.
 */
using System;

namespace Utilities
{
	public class BestFitLine
	{
		// Sums over the points added so far.
		private double m_n;
		private double m_sx, m_sy;
		private double m_sxx, m_syy, m_sxy;

		public void AddPoint(int x, int y)
		{
			m_n += 1;
			m_sx += x;
			m_sy += y;
			m_sxx += (double)x * x;
			m_syy += (double)y * y;
			m_sxy += (double)x * y;
		}

		// Adds every pixel of the run from firstCol to lastCol, both included, in the given row.
		public void AddHLine(int firstCol, int lastCol, int row)
		{
			for (int col = firstCol; col <= lastCol; col++)
			{
				AddPoint(col, row);
			}
		}

		public int GetAngle()
		{
			double cxx = 0, cyy = 0, cxy = 0;
			if (m_n > 0)
			{
				double avgX = m_sx / m_n;
				double avgY = m_sy / m_n;
				cxx = m_sxx - m_n * avgX * avgX;
				cyy = m_syy - m_n * avgY * avgY;
				cxy = m_sxy - m_n * avgX * avgY;
			}

			// The principal axis makes the angle atan2(2 cxy, cxx - cyy) / 2 with the x axis. Rows
			// count downward, so cxy changes sign to measure the angle with y pointing up.
			double angle = Math.Atan2(-2 * cxy, cxx - cyy) / 2 * 180 / Math.PI;
			int degrees = (int)Math.Round(angle);
			return (degrees % 180 + 180) % 180;
		}
	}
}
