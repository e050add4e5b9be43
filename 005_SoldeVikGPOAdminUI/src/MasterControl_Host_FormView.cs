/*
 * An MMC form view with an empty description bar and base initialization only.
 */
using Microsoft.ManagementConsole;

public class MasterControl_Host_FormView : FormView
{
    public MasterControl_Host_FormView() 
    {
        DescriptionBarText = "";
    }
    protected override void OnInitialize(AsyncStatus status)
    {
        base.OnInitialize(status);
    }
}
