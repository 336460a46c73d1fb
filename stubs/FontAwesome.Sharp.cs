// Stand-in for the FontAwesome.Sharp package, which no registry here serves: only the IconChar
// values the Dashboard names (MetricCard icons). Plain enum values; no glyph code points.
namespace FontAwesome.Sharp
{
    public enum IconChar
    {
        None,
        Plane,
        PlaneUp,
        PlaneDeparture,
        CreditCard,
    }
}
