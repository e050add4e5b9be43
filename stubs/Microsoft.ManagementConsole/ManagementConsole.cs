// Stands in for Microsoft.ManagementConsole (MMC 3.0 snap-in API): the members the snap-in calls; the console (stubs/mmc) drives them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("mmc")]

namespace Microsoft.ManagementConsole
{
    /// <summary>
    /// Models the MMC snap-in objects as plain lists and events that the mmc console reads and
    /// fires. Initialize attaches the primary node's tree to the snap-in before calling
    /// OnInitialize. Adding or clearing child nodes attaches them and raises NamespaceChanged with
    /// the parent node as sender. Activate and Trigger raise the action events, and a view gets its
    /// scope node before OnInitialize. SnapInLoader accepts only concrete NamespaceExtension types
    /// whose ExtendsNodeType attributes name the node type, ignoring case.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SnapInSettingsAttribute : Attribute
    {
        public SnapInSettingsAttribute(string guid) { }
        public string DisplayName { get; set; }
        public string Vendor { get; set; }
        public string Description { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ExtendsNodeTypeAttribute : Attribute
    {
        public ExtendsNodeTypeAttribute(string nodeType) { NodeType = nodeType; }
        internal string NodeType { get; }
    }

    [Flags] public enum StandardVerbs { None = 0, Refresh = 1 }
    public enum MessageViewIcon { None, Information }
    public class AsyncStatus { internal AsyncStatus() { } }

    public class SmallImageList
    {
        internal readonly List<Image> Images = new List<Image>();
        public void Add(Image image) { Images.Add(image); }
    }

    public abstract class SnapInBase
    {
        public ScopeNode PrimaryNode { get; private set; }
        public SmallImageList SmallImages { get; } = new SmallImageList();
        protected virtual void OnInitialize() { }
        internal void Initialize(ScopeNode primary) { primary.Attach(this); PrimaryNode = primary; OnInitialize(); }
        internal event EventHandler NamespaceChanged; // the console redraws the snap-in's nodes
        internal void Changed(ScopeNode node) { NamespaceChanged?.Invoke(node, EventArgs.Empty); }
    }

    public abstract class NamespaceExtension : SnapInBase { }

    public class ScopeNodeCollection
    {
        readonly ScopeNode owner;
        internal readonly List<ScopeNode> Items = new List<ScopeNode>();
        internal ScopeNodeCollection(ScopeNode owner) { this.owner = owner; }
        public void Add(ScopeNode node) { Items.Add(node); node.Attach(owner.SnapIn); owner.SnapIn?.Changed(owner); }
        public void Clear() { Items.Clear(); owner.SnapIn?.Changed(owner); }
    }

    public class ScopeNode
    {
        public ScopeNode() { Children = new ScopeNodeCollection(this); }
        public string DisplayName { get; set; }
        public int ImageIndex { get; set; }
        public SnapInBase SnapIn { get; private set; }
        public StandardVerbs EnabledStandardVerbs { get; set; }
        public ScopeNodeCollection Children { get; }
        public ActionsPaneItemCollection ActionsPaneItems { get; } = new ActionsPaneItemCollection();
        public ViewDescriptionCollection ViewDescriptions { get; } = new ViewDescriptionCollection();
        public event EventHandler ActionsActivated, ActionsDeactivated;
        internal void Attach(SnapInBase snapIn) { SnapIn = snapIn; if (snapIn != null) Children.Items.ForEach(c => c.Attach(snapIn)); }
        internal void Activate(bool on) { (on ? ActionsActivated : ActionsDeactivated)?.Invoke(this, EventArgs.Empty); }
    }

    public abstract class ActionsPaneItem { }

    public class ActionsPaneItemCollection
    {
        internal readonly List<ActionsPaneItem> Items = new List<ActionsPaneItem>();
        public void Add(ActionsPaneItem item) { Items.Add(item); }
        public void Clear() { Items.Clear(); }
    }

    public class ActionEventArgs : EventArgs { internal ActionEventArgs() { } }

    public class Action : ActionsPaneItem
    {
        public delegate void ActionEventHandler(object sender, ActionEventArgs e);
        public Action(string displayTitle, string description) { DisplayTitle = displayTitle; Description = description; }
        internal string DisplayTitle { get; }
        internal string Description { get; }
        public event ActionEventHandler Triggered;
        internal void Trigger() { Triggered?.Invoke(this, new ActionEventArgs()); }
    }

    public abstract class ViewDescription
    {
        public string DisplayName { get; set; }
        public Type ViewType { get; set; }
    }

    public class FormViewDescription : ViewDescription { public Type ControlType { get; set; } }

    public class MessageViewDescription : ViewDescription
    {
        public string BodyText { get; set; }
        public MessageViewIcon IconId { get; set; }
    }

    public class ViewDescriptionCollection
    {
        internal readonly List<ViewDescription> Items = new List<ViewDescription>();
        public int DefaultIndex { get; set; }
        public void Add(ViewDescription description) { Items.Add(description); }
        public void Clear() { Items.Clear(); }
    }

    public abstract class View
    {
        public string DescriptionBarText { get; set; }
        public ScopeNode ScopeNode { get; private set; }
        protected virtual void OnInitialize(AsyncStatus status) { }
        internal void Initialize(ScopeNode node) { ScopeNode = node; OnInitialize(new AsyncStatus()); }
    }

    public class FormView : View { }

    public interface IFormViewControl { void Initialize(FormView view); }
}

namespace Microsoft.ManagementConsole.Advanced
{
    // The console's link to a snap-in: what MMC does when it loads one under an extended node.
    internal static class SnapInLoader
    {
        internal static bool Extends(Type t, string nodeType) => typeof(NamespaceExtension).IsAssignableFrom(t) && !t.IsAbstract
            && Array.Exists((ExtendsNodeTypeAttribute[])t.GetCustomAttributes(typeof(ExtendsNodeTypeAttribute), false), a => string.Equals(a.NodeType, nodeType, StringComparison.OrdinalIgnoreCase));
    }
}
