/*
 * Two WinForms user controls fill the client area of their parent in an MMC form view and then
 * build their content. Each one sizes itself to the parent whenever the parent changes, and again
 * on every later resize of that parent. Initialize loads the domain from the local settings XML.
 * If that domain does not validate, it shows a modal credentials dialog and adds an
 * ExtensionMasterControl only if the user submitted the dialog. If it validates, Initialize stores
 * the domain in the static WFConfiguration.DomainDetails before creating the master control. The
 * child variant also passes the selected scope node's name and keeps the master control so it can
 * resize it.
 */
using System;
using System.Windows.Forms; 
using Microsoft.ManagementConsole;
using SoldeVik.GPOAdmin_UI;
using SoldeVik.GPOAdmin_UI.Properties;

using SoldeVik.GPOAdmin.Common;
using SoldeVik.Logger; 
using SoldeVik.GPOAdmin.Utils;

public class MasterControl_Host_Control : UserControl
{
    public MasterControl_Host_Control() 
    {
        InitializeComponent();
        ParentChanged += new EventHandler(MasterControl_Host_Control_ParentChanged);
        if (Parent != null) Size = Parent.ClientSize;
    }

    void MasterControl_Host_Control_ParentChanged(object sender, EventArgs e)
    {
        try
        {
            // Hooking the new parent's ClientSizeChanged makes this control keep tracking the
            // parent's size after this first sizing.
            if (Parent != null)
            {
                Size = Parent.ClientSize;
                Parent.ClientSizeChanged += new EventHandler(Parent_ClientSizeChanged);
            }
        }
        catch (Exception)
        {

        }
    }
    void Parent_ClientSizeChanged(object sender, EventArgs e)
    {
        try
        {
            if (Parent != null) Size = Parent.ClientSize;
        }
        catch (Exception)
        {

        }
    }

    private void InitializeComponent()
    {
    }
    /// <summary>
    /// If the domain fails validation and the dialog is cancelled, no child control is added and
    /// this host stays empty.
    /// </summary>
    public void Initialize(FormView view) 
    {
        try
        {
            AD_Domain domain = new AD_Domain(AppConstants.localSettingsXml);
            if (!domain.DomainValidation)
            {
                Form_Domain_Credentials credentialsForm = new Form_Domain_Credentials();
                credentialsForm.ShowDialog();
                credentialsForm.Dispose();
                if (credentialsForm.isSubmitted)
                {
                    domain = WFConfiguration.DomainDetails;
                    ExtensionMasterControl masterControl = new ExtensionMasterControl(AppConstants.AppName);
                    Controls.Add(masterControl);
                }
            }
            else
            {
                // Stores the validated domain in shared static state before the master control is
                // created.
                WFConfiguration.DomainDetails = domain;
                ExtensionMasterControl masterControl = new ExtensionMasterControl(AppConstants.AppName);
                Controls.Add(masterControl);
            }
            
        }
        catch (Exception ex)
        {
            // Errors are logged and not rethrown, so the host may be left without its content.
            LogError.Publish(ex);
        }
    }
}

/// <summary>
/// This variant implements IFormViewControl, so the form view passes itself to Initialize.
/// </summary>
public class MasterControl_Host_Child_Control : UserControl, IFormViewControl
{
     public MasterControl_Host_Child_Control() 
    {
        try
        {
            InitializeComponent();
            ParentChanged += new EventHandler(MasterControl_Host_Child_Control_ParentChanged);
        }
        catch (Exception ex)
        {
            LogError.Publish(ex);
        }
    }

     void MasterControl_Host_Child_Control_ParentChanged(object sender, EventArgs e)
     {
         try
         {
             if (Parent != null)
             {
                 Size = Parent.ClientSize;
                 Parent.ClientSizeChanged += new EventHandler(Parent_ClientSizeChanged);
             }
         }
         catch (Exception)
         {

         }
     }
     void Parent_ClientSizeChanged(object sender, EventArgs e)
     {
         try
         {
             if (Parent != null)
             {
                 Size = Parent.ClientSize;
                 // masterControl is null until Initialize adds it, so an early resize throws here and is
                 // swallowed by the catch.
                 masterControl.Size = Parent.ClientSize;
             }
         }
         catch (Exception)
         {

         }
     }

     private void InitializeComponent()
     {
     }
     /// <summary>
     /// Kept in a field so the resize handler can size it along with this control; it stays null
     /// until Initialize adds it.
     /// </summary>
     ExtensionMasterControl masterControl;
     public string nodeType;
     public void Initialize(FormView view) 
     {
         try
         {
             // The scope node's display name takes the place of the fixed application name used by
             // the other host.
             nodeType = view.ScopeNode.DisplayName;
             // Clearing first means a repeated Initialize replaces the content rather than
             // stacking a second master control.
             Controls.Clear();
             AD_Domain domain = new AD_Domain(AppConstants.localSettingsXml);
             if (!domain.DomainValidation)
             {
                 Form_Domain_Credentials credentialsForm = new Form_Domain_Credentials();
                 credentialsForm.ShowDialog();
                 credentialsForm.Dispose();
                 if (credentialsForm.isSubmitted)
                 {
                     domain = WFConfiguration.DomainDetails;
                     masterControl = new ExtensionMasterControl(nodeType);
                     Controls.Add(masterControl);
                 }
             }
             else
             {
                 WFConfiguration.DomainDetails = domain;
                 masterControl = new ExtensionMasterControl(nodeType);
                 Controls.Add(masterControl);
             }
         }
         catch (Exception ex)
         {
             LogError.Publish(ex);
         }
     } 
}
