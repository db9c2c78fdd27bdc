/*
 * Keeps the user's list of known source-control servers and persists it to a binary file under the
 * per-user application data folder. The constructor loads that file immediately. Serialize writes
 * a version number, a count and then each server's own record. Deserialize reads that layout back,
 * rebuilding every entry as a TFS server.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.Windows.Forms;

namespace TeamEXPRO
{
    public class SourceControlServers : List<SourceControlServer>
    {
        #region Constructors

        public SourceControlServers(LogControl logControl)
        {
            Deserialize(logControl, GetServersFileName());
        }
        #endregion

        #region Methods

        /// <summary>
        /// Hides List.Add with new, so it applies only through this type. Names compare
        /// case-insensitively, so adding "tfs01" after "TFS01" is ignored, and Deserialize drops
        /// such duplicates too.
        /// </summary>
        public new void Add(SourceControlServer newServer)
        {
            // Check to see if the server already exist
            if (this.Any(server => server.Name.ToLower() == newServer.Name.ToLower()))
                return;

            base.Add(newServer);
        }

        /// <summary>
        /// Creates the folder when missing so that Serialize can create the file inside it.
        /// </summary>
        public static string GetServersFileName()
        {
            string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string appFolder = Path.Combine(appDataFolder, "TeamEXPRO");
            if (!Directory.Exists(appFolder))
            {
                Directory.CreateDirectory(appFolder);
            }
            return Path.Combine(appFolder, "Servers.dat");
        }

        public void Serialize(string filename)
        {
            // FileMode.Create replaces any existing file.
            FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write);
            BinaryWriter bw = new BinaryWriter(fs);

            int version = 1;
            bw.Write(version);
            bw.Write(Count);

            foreach (SourceControlServer server in this)
            {
                server.Serialize(bw);
            }

            bw.Close();
            fs.Close();
        }

        public void Deserialize(LogControl logControl, string filename)
        {
            // A missing file leaves the list unchanged, which is empty when called from the
            // constructor.
            if( !(File.Exists(filename)) )
                return;

            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);

            // Clearing first makes a load replace the list rather than append to it.
            Clear();

            int version = br.ReadInt32();
            int numElements = br.ReadInt32();

            for (int i = 0; i < numElements; i++)
            {
                TfsSourceControlServer server = new TfsSourceControlServer(logControl);
                server.Deserialize(br);
                Add(server);
            }

            br.Close();
            fs.Close();
        }
        #endregion
    }
}
