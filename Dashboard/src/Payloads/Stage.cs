namespace Payloads
{
    /// <summary>
    /// Size class of a city in the demand model, from the smallest to the largest.
    /// </summary>
    public enum Stage
    {
        Tiny,
        VerySmall,
        Small,
        Medium,
        Large,
        VeryLarge,
        Huge
    }
}
