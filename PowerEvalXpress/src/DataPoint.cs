/*
 * Holds one point's three settable double values: X, Y and Z.
 */
namespace Power_EvalXpress;

public class DataPoint
{
    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }
}
