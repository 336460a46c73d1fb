namespace Payloads
{
    /// <summary>
    /// A draw between two bounds (the demand model's source of noise).
    /// </summary>
    public interface IBinaryOperation
    {
        double Apply(double min, double max);
    }
}
