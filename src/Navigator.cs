/*
 * Defines the action kinds and the members that every source control navigator must provide: a
 * list of selected items, connect and disconnect calls paired with properties reporting whether a
 * workspace can be connected or disconnected, a GUI refresh, and item operations from getting
 * latest through deletion.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.VersionControl.Client;
using System.Security.Principal;
using Microsoft.TeamFoundation.VersionControl.Common;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using System.Diagnostics.CodeAnalysis;
using ComponentFactory.Krypton.Ribbon;
using ComponentFactory.Krypton.Toolkit;
using System.Xml.Serialization;
using ComponentFactory.Krypton.Navigator;
using NHunspell;
namespace TeamEXPRO
{
    /// <summary>
    /// Type of source control action
    /// </summary>
    public enum ActionType
    {
        /// <summary>
        /// As the first and only member it has the value zero, which is also the enum's default
        /// value.
        /// </summary>
        GetLatest,
    }

    /// <summary>
    /// Common functionality for source control navigators.
    /// </summary>
    internal interface ISCCNavigator
    {
        List<SourceControlItem> SelectedNodes { get; }
        void Connect();
        void Disconnect();
        bool CanConnectWorkspace { get; }
        bool CanDisconnectWorkspace { get; }
        void UpdateGui();
        void GetLatest();
        void CheckOut();
        void CheckIn();
        void Undo();
        void ViewHistory();
        void CreateNewFolder();
        void ImportItem();
        void DeleteItem();
    }
}
