/*
 * Console namespace extension that attaches its own subtree under another snap-in's node and hosts
 * forms in the result pane. The constructor checks the trial once, and the flag it sets later
 * decides, node by node, between a form view and an expiry message. OnInitialize loads images,
 * builds the root with a single connect action, fills the subtree and only then records the
 * instance in a static field. That static field lets BindNameSpace rebuild the tree later. The
 * nodes under "GPO Management" depend on the saved user and their workflow role. Display-name
 * strings decide which view each node gets.
 */
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.Utils;
using SoldeVik.GPOAdmin_UI;
using SoldeVik.GPOAdmin_UI.Properties;
using SoldeVik.Logger;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.Advanced;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Action = Microsoft.ManagementConsole.Action;


namespace SoldeVik.GPOAdmin.UI
{
    /// <summary>
    /// The registration attributes set the identity and text shown by the console, and the node
    /// type this extension attaches under.
    /// </summary>
    [SnapInSettings("{18BB66A7-80A7-4456-9830-0DAA85B3F299}",
             DisplayName = "Group Policy Manager",
             Vendor = "MireVo Inc.",
             Description = "Group Policy Manager reduces costs and eliminate manual processes involved with GPO management. MireVo GPO Manager extends the Microsoft Group Policy Management Console so you can quickly and effectively administer GPO cahanges, and verify and compare GPO settings.")]

    [ExtendsNodeType("{1104FFC4-A968-4704-B143-9C867AAADBED}")]
    public class GPMC_SnapIN : NamespaceExtension
    {
        /// <summary>
        /// Root of this extension's subtree. It is added under PrimaryNode at the end of
        /// OnInitialize, and BindNameSpace clears and rebuilds its children.
        /// </summary>
        private ScopeNode extensionRootNode;
        /// <summary>
        /// Starts true; a false result from ValidateTrial, or an exception while validating it,
        /// switches to the expiry message.
        /// </summary>
        private bool isTrialValid = true;

        /// <summary>
        /// This runs before OnInitialize, so the trial result is already known when the first views
        /// are built.
        /// </summary>
        public GPMC_SnapIN()
        {
            try
            {
                if (!Licence.ValidateTrial())
                {
                    isTrialValid = false;
                    return;

                }
            }
            catch (Exception ex)
            {
                // A failed check is logged and treated the same as an expired trial.
                LogError.Publish(ex.Message);
                isTrialValid = false;
            }
        }
        protected override void OnInitialize()
        {
            try
            {
                extensionRootNode = new ScopeNode();
                try
                {
                    // The order of these images fixes their ImageIndex values: 0 is logo, 1
                    // search_picker, 2 GpoContainer, 3 adgpm. A failure while loading is caught
                    // and ignored, so the tree still builds.
                    SmallImages.Add(Resources.logo);
                    SmallImages.Add(Resources.search_picker);
                    SmallImages.Add(Resources.GpoContainer);
                    SmallImages.Add(Resources.adgpm);
                }
                catch (Exception)
                {

                }

                // Index 3 gives the root the adgpm image.
                createScopeNode(extensionRootNode, 3, AppConstants.AppName);

                extensionRootNode.ActionsPaneItems.Clear();
                Action connectAction = new Action("Connect As Different User", "Properties the application");
                connectAction.Triggered += new Action.ActionEventHandler(ConnectAsDifferentUser_Triggered);
                extensionRootNode.ActionsPaneItems.Add(connectAction);

                // createScopeNode enabled Refresh, so this must come after it to leave the root
                // with no standard verbs.
                extensionRootNode.EnabledStandardVerbs = StandardVerbs.None;
                // The children are built and the root's view is set before the root joins
                // PrimaryNode.
                bindNameSpace();
                fillMasterForm(extensionRootNode);
                this.PrimaryNode.Children.Add(extensionRootNode);
                // This is set only if every earlier step succeeded. If one throws, snapIn stays
                // null and BindNameSpace returns false.
                snapIn = this;
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }

        private static GPMC_SnapIN snapIn;

        /// <summary>
        /// Rebuilds the scope tree for the connection and workflow role now saved (after Connect or
        /// a workflow change); false when no snap-in is loaded.
        /// </summary>
        public static bool BindNameSpace()
        {
            if (snapIn == null)
                return false;
            // Clearing first is needed because bindNameSpace adds a fresh "GPO Management" node on
            // every call. Without it, repeated calls would add duplicate subtrees.
            snapIn.extensionRootNode.Children.Clear();
            snapIn.bindNameSpace();
            return true;
        }

        private void bindNameSpace()
        {
            try
            {
                // No view is assigned to this node, and fillMasterForm would skip this name
                // anyway.
                ScopeNode gpoManagementNode = new ScopeNode();
                createScopeNode(gpoManagementNode, 2, "GPO Management");
                extensionRootNode.Children.Add(gpoManagementNode);

                Dictionary<string, string> dic;
                AD_Domain ad = new AD_Domain(AppConstants.localSettingsXml);
                // This instance is discarded; the branches below read only static WFConfiguration
                // members.
                new WFConfiguration(ad.UserName, ad);
                // Workflow nodes appear only when a non-empty user name is saved. Otherwise only
                // the type nodes further down are added.
                if (ad.UserName != null && ad.UserName != "")
                {
                    // An EXECUTER gets the workflow nodes plus "Cloaked (Hide)". A REQUESTOR gets
                    // the same, plus "My Requests" when an executor exists. A None role gets only
                    // "My Requests". Any other role gets no workflow nodes.
                    if (WFConfiguration.maxPermissionType == WFConfiguration.WF_ContributerType.EXECUTER || WFConfiguration.maxPermissionType == WFConfiguration.WF_ContributerType.REQUESTOR)
                    {
                        dic = AppConstants.ScopeNodesWorkFlow;
                        foreach (string val in dic.Values)
                        {

                            ScopeNode childNode = new ScopeNode();
                            createScopeNode(childNode, 2, val);
                            fillMasterForm(childNode);
                            gpoManagementNode.Children.Add(childNode);
                        }

                        ScopeNode cloakedNode = new ScopeNode();
                        createScopeNode(cloakedNode, 2, "Cloaked (Hide)");
                        fillMasterForm(cloakedNode);
                        gpoManagementNode.Children.Add(cloakedNode);

                        if(WFConfiguration.maxPermissionType==WFConfiguration.WF_ContributerType.REQUESTOR && WFConfiguration.isExecutorExists)
                        {
                             ScopeNode myRequestsNode = new ScopeNode();
                             createScopeNode(myRequestsNode, 2, "My Requests");
                             fillMasterForm(myRequestsNode);
                             gpoManagementNode.Children.Add(myRequestsNode);

                        }

                    }
                    else if (WFConfiguration.maxPermissionType == WFConfiguration.WF_ContributerType.None )
                    {
                       
                        ScopeNode myRequestsNode = new ScopeNode();
                        createScopeNode(myRequestsNode, 2, "My Requests");
                        fillMasterForm(myRequestsNode);
                        gpoManagementNode.Children.Add(myRequestsNode);
                        
                    }
                }

                // These nodes are added whatever the login or role, except the "Main Form" entry.
                dic = AppConstants.ScopeNodesTypes; 
                foreach (string val in dic.Values)
                {
                    if (val != "Main Form")
                    {
                        ScopeNode childNode = new ScopeNode();
                        createScopeNode(childNode, 2, val);
                        fillMasterForm(childNode);
                        gpoManagementNode.Children.Add(childNode);
                    }
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }

        }
        /// <summary>
        /// Every node gets the same activate and deactivate handlers and only the Refresh verb. The
        /// root later overrides that verb setting.
        /// </summary>
        private void createScopeNode(ScopeNode snode, int imgIndex, string nodeName)
        {
            try
            {
                snode.DisplayName = nodeName;
                snode.ImageIndex = imgIndex;
                snode.ActionsActivated += new EventHandler(extensionRootNode_ActionsActivated);
                snode.ActionsDeactivated += new EventHandler(extensionRootNode_ActionsDeactivated);
                snode.EnabledStandardVerbs =
                    StandardVerbs.Refresh;
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }

        /// <summary>
        /// The tree is rebuilt only when the credentials dialog reports a submission. Cancelling
        /// leaves the current tree as it is.
        /// </summary>
        private void ConnectAsDifferentUser_Triggered(object sender, ActionEventArgs e)
        {
            try
            {
                Form_Domain_Credentials credentialsForm = new Form_Domain_Credentials();
                credentialsForm.ShowDialog();
                credentialsForm.Dispose();
                if (credentialsForm.isSubmitted)
                    BindNameSpace();

            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }

        private void extensionRootNode_ActionsDeactivated(object sender, EventArgs e)
        {
            try
            {
                ((ScopeNode)sender).ViewDescriptions.Clear();
                // The view list is cleared and rebuilt each time the node's actions deactivate.
                // The clear matters because the message and child-control branches of
                // fillMasterForm add a view without clearing first.
                fillMasterForm(((ScopeNode)sender));
            }
            catch (Exception)
            {
            }
        }

        void extensionRootNode_ActionsActivated(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Nodes named "GPO Management" or "WorkFlow Requests" get no view. Every other node gets a
        /// single message view if the trial is invalid, or a form view otherwise.
        /// </summary>
        private void fillMasterForm(ScopeNode node)
        {
            try
            {
                 if (node.DisplayName != "GPO Management" && node.DisplayName != "WorkFlow Requests")
                 {
                    if (!isTrialValid)
                    {
                        MessageViewDescription viewDescriptionMsg = new MessageViewDescription();
                        viewDescriptionMsg.DisplayName = "Trial Status";
                        viewDescriptionMsg.BodyText = "MireVo GPOManager Trial Version Has Expired.";
                        viewDescriptionMsg.IconId = MessageViewIcon.Information; 
                        node.ViewDescriptions.Add(viewDescriptionMsg);
                        node.ViewDescriptions.DefaultIndex = 0;  
                        return;

                    }
                    FormViewDescription viewDescription = new FormViewDescription();
                    // A node named "GPO Admin Features" gets the master control. Other names get
                    // the child control with the node's own name as the view title.
                    if (node.DisplayName == "GPO Management" || node.DisplayName== "GPO Admin Features")
                    {
                        viewDescription.DisplayName = "Tortatia GPMC Extension";
                        viewDescription.ViewType = typeof(MasterControl_Host_FormView);
                        viewDescription.ControlType = typeof(MasterControl_Host_Control);
                        node.ViewDescriptions.Clear();
                        node.ViewDescriptions.Add(viewDescription);  
                        node.ViewDescriptions.DefaultIndex = 0;  
                    }
                    else
                    {
                        viewDescription.DisplayName = node.DisplayName;
                        viewDescription.ViewType = typeof(MasterControl_Host_FormView);
                        viewDescription.ControlType = typeof(MasterControl_Host_Child_Control);
                        node.ViewDescriptions.Add(viewDescription);
                        node.ViewDescriptions.DefaultIndex = 0;
                    }
         }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }
    }



}
