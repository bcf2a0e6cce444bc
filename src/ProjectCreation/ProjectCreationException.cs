using System;

namespace CBMSIT.ProjectCreation
{
    /// <summary>
    /// Stops project creation; its message tells the user what in the data or mapping is wrong.
    /// </summary>
    public class ProjectCreationException : Exception
    {
        public ProjectCreationException(string Message) : base(Message) { }
    }
}
