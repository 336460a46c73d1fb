using System.Collections.Generic;

namespace Payloads
{
    /// <summary>
    /// Inputs of one demand calculation: the model's base year and the year asked for, the weight
    /// the model figure keeps against the random draw (LearningRate), how many loaded cities fall
    /// in each size class, and the source of the draw.
    /// </summary>
    public class CalculationOptions
    {
        public CalculationOptions(int baseYear, int year, double learningRate, IDictionary<Stage, int> stageCounts, IBinaryOperation random)
        {
            BaseYear = baseYear;
            Year = year;
            LearningRate = learningRate;
            StageCounts = stageCounts;
            Random = random;
        }

        public int BaseYear { get; }
        public int Year { get; }
        public double LearningRate { get; }
        public IDictionary<Stage, int> StageCounts { get; }
        public IBinaryOperation Random { get; }
    }
}
