/*
 * Single timestamped numeric reading; its DateTime becomes its key in TimeSeries.
 */
using System;

namespace NorreRex.Objects
{
  [Serializable]
  public class TimeSeriesValue
  {
    public DateTime DateTime { get; set; }
    public double Value { get; set; }
  }
}
