// Stands in for the deltaDNA analytics SDK's Engagement: a request for a decision point's parameters.
namespace DeltaDNA
{
    public class Engagement
    {
        public string DecisionPoint { get; private set; }

        public Engagement(string decisionPoint)
        {
            DecisionPoint = decisionPoint;
        }
    }
}
