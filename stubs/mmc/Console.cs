// Stands in for the Microsoft Management Console (mmc.exe) hosting GPMC: loads the snap-ins that extend GPMC's node, shows scope tree, views, actions and Refresh.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.Advanced;
using Action = Microsoft.ManagementConsole.Action;

class MmcConsole : Form
{
    const string GpmcNodeType = "{1104FFC4-A968-4704-B143-9C867AAADBED}";
    readonly TreeView tree = new TreeView { Dock = DockStyle.Left, Width = 260, HideSelection = false, ImageList = new ImageList() };
    readonly Panel view = new Panel { Dock = DockStyle.Fill };
    readonly Label bar = new Label { Dock = DockStyle.Top, Height = 22, Visible = false };
    readonly FlowLayoutPanel actions = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 210, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
    readonly ToolStripButton refresh = new ToolStripButton("Refresh") { Enabled = false };
    readonly ToolStripStatusLabel status = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
    ScopeNode current;
    bool rebinding;

    [STAThread]
    static void Main(string[] args) // args[0] (the .msc file) is ignored: GPMC's console is always built
    {
        Application.EnableVisualStyles();
        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
        var f = new MmcConsole();
        Application.ThreadException += (s, e) => f.Report(e.Exception);
        AppDomain.CurrentDomain.UnhandledException += (s, e) => Console.Error.WriteLine("mmc: " + e.ExceptionObject);
        f.Load += (s, e) => f.LoadSnapIns();
        var context = new ApplicationContext(f);
        while (!f.IsDisposed) try { Application.Run(context); } catch (Exception ex) { f.Report(ex); } // Mono lets some (timer) exceptions out of the loop
    }

    MmcConsole()
    {
        Text = "Group Policy Management"; Size = new Size(1200, 760);
        var tools = new ToolStrip(); tools.Items.Add(refresh);
        refresh.Click += (s, e) => ShowNode(current, true);
        var strip = new StatusStrip(); strip.Items.Add(status);
        tree.AfterSelect += (s, e) => { if (!rebinding) ShowNode(e.Node.Tag as ScopeNode, false); };
        view.Controls.Add(bar);
        Controls.AddRange(new Control[] { view, new Splitter { Dock = DockStyle.Right }, actions, new Splitter(), tree, tools, strip });
    }

    void Report(Exception ex)
    {
        if (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
        Console.Error.WriteLine("mmc: " + ex);
        status.Text = "Error: " + ex.GetType().Name + ": " + ex.Message;
    }

    void LoadSnapIns()
    {
        var domain = new TreeNode("Group Policy Management") { ImageIndex = -2 };
        tree.Nodes.Add(domain);
        int found = 0;
        // MMC finds extension snap-ins through their registration. Here, every DLL in the
        // program's folder that references the assembly defining ScopeNode is scanned for types
        // that SnapInLoader.Extends accepts.
        foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
        {
            Type[] types;
            try
            {
                if (!Assembly.ReflectionOnlyLoadFrom(file).GetReferencedAssemblies().Any(n => n.Name == typeof(ScopeNode).Assembly.GetName().Name)) continue;
                var asm = Assembly.LoadFrom(file);
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            }
            catch (BadImageFormatException) { continue; }
            catch (Exception ex) { Report(ex); continue; }
            foreach (var t in types.Where(t => SnapInLoader.Extends(t, GpmcNodeType)))
            {
                var primary = new ScopeNode(); found++;
                try { ((SnapInBase)Activator.CreateInstance(t)).Initialize(primary); } // the constructor runs the snap-in's own checks
                catch (Exception ex) { Report(ex); }
                int offset = tree.ImageList.Images.Count;
                if (primary.SnapIn != null) foreach (var img in primary.SnapIn.SmallImages.Images) tree.ImageList.Images.Add(img);
                var added = new List<TreeNode>();
                Rebind(domain, primary, offset, added);
                bool pending = false; // a rebuild of the snap-in's nodes is redrawn once, after the snap-in's own handler
                if (primary.SnapIn != null) primary.SnapIn.NamespaceChanged += (s, e) => { if (!pending) { pending = true; BeginInvoke((MethodInvoker)(() => { pending = false; Rebind(domain, primary, offset, added); })); } };
            }
        }
        tree.ExpandAll();
        if (tree.ImageList.Images.Count == 0) tree.ImageList = null;
        if (domain.Nodes.Count > 0) tree.SelectedNode = domain.Nodes[0]; else if (found == 0) status.Text = "No snap-in extends " + GpmcNodeType;
    }

    // Replaces the snap-in's tree nodes with its current scope nodes and shows the node at the same place again (else its first).
    void Rebind(TreeNode domain, ScopeNode primary, int offset, List<TreeNode> added)
    {
        string path = tree.SelectedNode?.FullPath;
        rebinding = true;
        foreach (var t in added) domain.Nodes.Remove(t);
        added.Clear();
        foreach (var n in primary.Children.Items) { var t = Build(n, offset); added.Add(t); domain.Nodes.Add(t); }
        tree.ExpandAll();
        rebinding = false;
        if (path != null) tree.SelectedNode = Find(tree.Nodes, path) ?? (added.Count > 0 ? added[0] : domain);
    }

    static TreeNode Find(TreeNodeCollection nodes, string path)
    {
        foreach (TreeNode t in nodes) { var f = t.FullPath == path ? t : Find(t.Nodes, path); if (f != null) return f; }
        return null;
    }

    TreeNode Build(ScopeNode n, int offset)
    {
        var t = new TreeNode(n.DisplayName) { Tag = n };
        t.ImageIndex = t.SelectedImageIndex = tree.ImageList != null && offset + n.ImageIndex < tree.ImageList.Images.Count ? offset + n.ImageIndex : -2;
        foreach (var c in n.Children.Items) t.Nodes.Add(Build(c, offset));
        return t;
    }

    void ShowNode(ScopeNode node, bool again)
    {
        try
        {
            if (current != null && (current != node || again)) current.Activate(false);
            current = node;
            foreach (Control c in view.Controls.Cast<Control>().Where(c => c != bar).ToList()) { view.Controls.Remove(c); c.Dispose(); }
            actions.Controls.Clear(); bar.Visible = refresh.Enabled = false;
            if (node == null) return;
            node.Activate(true);
            refresh.Enabled = (node.EnabledStandardVerbs & StandardVerbs.Refresh) != 0;
            actions.Controls.Add(new Label { Text = node.DisplayName, Font = new Font(Font, FontStyle.Bold), AutoSize = true });
            foreach (var a in node.ActionsPaneItems.Items.OfType<Action>())
            {
                var b = new Button { Text = a.DisplayTitle, Width = 190, AutoSize = true };
                new ToolTip().SetToolTip(b, a.Description);
                b.Click += (s, e) => { try { a.Trigger(); } catch (Exception ex) { Report(ex); } };
                actions.Controls.Add(b);
            }
            var vds = node.ViewDescriptions.Items;
            var vd = vds.Count == 0 ? null : vds[Math.Min(Math.Max(node.ViewDescriptions.DefaultIndex, 0), vds.Count - 1)];
            status.Text = node.DisplayName;
            if (vd is FormViewDescription fd) ShowForm(node, fd);
            else if (vd is MessageViewDescription md)
            {
                var p = new Panel { Padding = new Padding(16) };
                p.Controls.Add(new Label { Dock = DockStyle.Fill, Text = md.DisplayName + "\n\n" + md.BodyText });
                // Only the information icon is drawn, whereas a message view in MMC also shows its
                // error, warning or question icon.
                p.Controls.Add(new PictureBox { Dock = DockStyle.Left, Width = 48, Image = md.IconId == MessageViewIcon.Information ? SystemIcons.Information.ToBitmap() : null });
                AddView(p);
            }
            else
            {
                var list = new ListView { View = System.Windows.Forms.View.List };
                foreach (var c in node.Children.Items) list.Items.Add(c.DisplayName);
                list.DoubleClick += (s, e) => { if (list.SelectedIndices.Count > 0) tree.SelectedNode = tree.SelectedNode?.Nodes[list.SelectedIndices[0]]; };
                AddView(list);
            }
        }
        catch (Exception ex) { Report(ex); AddView(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Text = ex.ToString() }); }
    }

    void ShowForm(ScopeNode node, FormViewDescription fd)
    {
        var fv = (FormView)Activator.CreateInstance(fd.ViewType ?? typeof(FormView));
        fv.Initialize(node);
        bar.Text = fv.DescriptionBarText; bar.Visible = !string.IsNullOrEmpty(fv.DescriptionBarText);
        var ctl = (Control)Activator.CreateInstance(fd.ControlType);
        AddView(ctl);
        (ctl as IFormViewControl)?.Initialize(fv);
    }

    void AddView(Control c) { c.Dock = DockStyle.Fill; view.Controls.Add(c); c.BringToFront(); }
}
