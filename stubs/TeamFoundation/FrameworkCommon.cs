// Stands in for the Team Foundation client libraries (Microsoft.TeamFoundation.Framework.Common), whose
// server is the file-backed stand-in server (see Common.cs).
namespace Microsoft.TeamFoundation.Framework.Common
{
    public enum ConnectOptions
    {
        None = 0,
        IncludeServices = 1
    }
}
