namespace CBMSIT.ProjectCreation
{
    /// <summary>
    /// Reports the progress of project creation: a status line per step, and the label and
    /// percentage of the sub-task in progress. A window shows them by handling the events.
    /// </summary>
    public class ProjectCreationStatus
    {
        public delegate void StatusAppendedHandler(string Status);
        public delegate void SubTaskChangedHandler(string Label, int Percent);

        public event StatusAppendedHandler StatusAppended;
        public event SubTaskChangedHandler SubTaskChanged;

        public void AppendStatus(string Status)
        {
            if (StatusAppended != null)
            {
                StatusAppended(Status);
            }
        }

        public void SetSubTask(string Label, int Percent)
        {
            if (SubTaskChanged != null)
            {
                SubTaskChanged(Label, Percent);
            }
        }
    }
}
