namespace MutationTool.MutationManager.Hypothesis
{
    /// <summary>
    /// Held by every hypothesis (Hypothesis.Mp); it keeps no state and does nothing yet.
    /// </summary>
    public class MutantsProcessor
    {
        public MutantsProcessor()
        {
        }
    }
}
