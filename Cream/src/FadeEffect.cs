/*
 * Steps a form's opacity down from full toward transparent, redrawing after each step.
 */
using System.Windows.Forms;

namespace Cream
{
    public static class FadeEffect
    {
        // NumberOfSteps  - fade animation length in steps 
        public static void FadeForm(Form f, byte NumberOfSteps)
        {
            // With 4 steps, opacity goes 1, 0.75, 0.5, 0.25, so the last value set stays above
            // zero.
            float bySteps = 100f / NumberOfSteps;
            float t = 100F;
            for (byte i = 0; i < NumberOfSteps; i++)
            {
                f.Opacity = t / 100f;
                f.Refresh();
                t -= bySteps;
            }
        }
    }
}
