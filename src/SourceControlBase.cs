/*
 * Gives source control classes one shared, optional log target: derived classes hand a LogControl
 * to the protected constructor, then report actions through LogAction.
 */
using System.Windows.Forms;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.Common;
using Microsoft.TeamFoundation.VersionControl.Client;
using Microsoft.TeamFoundation.VersionControl.Common;
using Microsoft.TeamFoundation.WorkItemTracking.Client;

namespace TeamEXPRO
{
    public abstract class SourceControlBase
    {
        protected readonly LogControl _logControl;

        protected SourceControlBase(LogControl logControl)
        {
            _logControl = logControl;
        }

        public void LogAction(LogControl.LogAction action, string text)
        {
            // A null LogControl is allowed, so LogAction is then a silent no-op instead of a
            // failure.
            if (_logControl != null)
            {
                _logControl.Log(action, text);
            }
        }
    }
}
