/*
 * WriteSPUGroupERScenario only appends the eligibility status message through the Status member it
 * gets from AbstractWriter.
 */
namespace CBMSIT.ProjectCreation.Writers
{
    public class SPUGroupErScenarioWriter : AbstractWriter
    {

        public SPUGroupErScenarioWriter(AbstractWriter parent)
            : base(parent)
        {

        }

        public void WriteSPUGroupERScenario()
        {
            Status.AppendStatus(GeneratingEligibilityStatusString);
        }

    }
}
