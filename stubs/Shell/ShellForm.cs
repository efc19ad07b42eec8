// Stand-in for the CAB shell that hosts the module: a small contact manager with the workspaces,
// views and controls that the module's tests drive. Every change is written at once to
// TestData.xml in the current folder.
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.BuilderStrategies;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using UITestDemo.TestModule;

namespace UITestDemo.Shell
{
     /// <summary>
     /// The shell's root work item, whose builder subscribes [EventSubscription] methods.
     /// </summary>
     public class ShellWorkItem : WorkItem
     {
          public ShellWorkItem()
          {
               Builder builder = new Builder();
               // Only the event broker strategy is added, so built objects get no command or
               // smart-part handling, unlike a CAB application's root work item, which adds those
               // strategies as well.
               builder.Strategies.AddNew<EventBrokerStrategy>(BuilderStage.Initialization);
               InitializeRootWorkItem(builder);
          }
     }

     public class Workspace : Panel, IWorkspace
     {
          public void Show(Control view)
          {
               Close();
               view.Dock = DockStyle.Fill;
               Controls.Add(view);
          }

          public void Close()
          {
               while (Controls.Count > 0)
                    Controls[0].Dispose();
          }
     }

     public class ShellForm : Form
     {
          private const string DATA_FILE = "TestData.xml";

          private WorkItem _rootWorkItem = new ShellWorkItem();
          private XmlDocument _data = new XmlDocument();
          private TreeView _contacts = new TreeView();
          private Workspace _rightWorkspace;

          public ShellForm()
          {
               Text = "UITestDemo Shell";
               Size = new Size(640, 400);
               _data.Load(DATA_FILE);

               Workspace layout = _rootWorkItem.Workspaces.AddNew<Workspace>("LayoutWorkspace");
               Workspace left = _rootWorkItem.Workspaces.AddNew<Workspace>("LeftWorkspace");
               _rightWorkspace = _rootWorkItem.Workspaces.AddNew<Workspace>("RightWorkspace");

               ToolStrip toolStrip = new ToolStrip();
               toolStrip.Name = "_mainToolStrip";
               toolStrip.Items.Add(new ToolStripButton("Add Contact", null, delegate { ShowAddContact(); }, "btnAddContact"));
               toolStrip.Items.Add(new ToolStripButton("Delete Contact", null, delegate { DeleteContact(); }, "btnDeleteContact"));

               _contacts.Name = "trvContacts";
               _contacts.Dock = DockStyle.Fill;
               _contacts.HideSelection = false;
               // A tree that takes the focus at start selects its first node, which would start the
               // module's tests before anyone picks a contact.
               _contacts.TabStop = false;
               foreach (XmlElement contact in _data.DocumentElement.SelectNodes("contact"))
                    AddNode(contact);
               _contacts.AfterSelect += delegate
               {
                    ShowProjects();
                    _rootWorkItem.EventTopics.Get("ContactSelected").Fire(this, EventArgs.Empty);
               };

               left.Controls.Add(_contacts);
               left.Dock = DockStyle.Left;
               left.Width = 200;
               _rightWorkspace.Dock = DockStyle.Fill;
               layout.Dock = DockStyle.Fill;
               layout.Controls.AddRange(new Control[] { _rightWorkspace, left, toolStrip });
               Controls.Add(layout);

               _rootWorkItem.Services.AddNew<Module, ModuleInit>().Load();
          }

          private XmlElement SelectedContact
          {
               get { return (XmlElement)_contacts.SelectedNode.Tag; }
          }

          private void AddNode(XmlElement contact)
          {
               TreeNode node = _contacts.Nodes.Add(contact.GetAttribute("firstName") + " " + contact.GetAttribute("lastName"));
               node.Tag = contact;
          }

          private void ShowAddContact()
          {
               TextBox firstName = NewTextBox("txbFirstName");
               TextBox lastName = NewTextBox("txbLastName");
               _rightWorkspace.Show(NewView("AddContactView", firstName, lastName, NewSaveButton(delegate
               {
                    XmlElement contact = _data.CreateElement("contact");
                    contact.SetAttribute("firstName", firstName.Text);
                    contact.SetAttribute("lastName", lastName.Text);
                    contact.AppendChild(_data.CreateElement("projects"));
                    _data.DocumentElement.AppendChild(contact);
                    _data.Save(DATA_FILE);
                    AddNode(contact);
                    _rightWorkspace.Close();
               })));
          }

          private void DeleteContact()
          {
               TreeNode node = _contacts.SelectedNode;
               if (node == null || MessageBox.Show("Delete " + node.Text + "?", "Confirm Delete", MessageBoxButtons.YesNo) != DialogResult.Yes)
                    return;

               _data.DocumentElement.RemoveChild(SelectedContact);
               _data.Save(DATA_FILE);
               _rightWorkspace.Close();
               node.Remove();
          }

          private void ShowProjects()
          {
               ComboBox projects = new ComboBox();
               projects.Name = "cmbProjects";
               projects.DropDownStyle = ComboBoxStyle.DropDownList;
               foreach (XmlElement project in SelectedContact.SelectNodes("projects/project"))
                    projects.Items.Add(project.GetAttribute("name"));

               ToolStrip toolStrip = new ToolStrip();
               toolStrip.Name = "ToolStrip1";
               toolStrip.Items.Add(new ToolStripButton("Add Project", null, delegate { ShowAddProject(); }, "btnAddProject"));
               toolStrip.Items.Add(new ToolStripButton("Delete Project", null, delegate { DeleteProject((string)projects.SelectedItem); }, "btnDeleteProject"));

               _rightWorkspace.Show(NewView("ProjectsView", toolStrip, projects));
          }

          private void ShowAddProject()
          {
               TextBox name = NewTextBox("txbProjectName");
               _rightWorkspace.Show(NewView("AddProjectView", name, NewSaveButton(delegate
               {
                    XmlElement project = _data.CreateElement("project");
                    project.SetAttribute("name", name.Text);
                    SelectedContact["projects"].AppendChild(project);
                    _data.Save(DATA_FILE);
                    ShowProjects();
               })));
          }

          private void DeleteProject(string name)
          {
               foreach (XmlElement project in SelectedContact.SelectNodes("projects/project"))
               {
                    if (project.GetAttribute("name") == name)
                    {
                         project.ParentNode.RemoveChild(project);
                         break;
                    }
               }
               _data.Save(DATA_FILE);
               ShowProjects();
          }

          private static TextBox NewTextBox(string name)
          {
               TextBox textBox = new TextBox();
               textBox.Name = name;
               return textBox;
          }

          private static Button NewSaveButton(EventHandler save)
          {
               Button button = new Button();
               button.Name = "btnSave";
               button.Text = "Save";
               button.Click += save;
               return button;
          }

          private static UserControl NewView(string name, params Control[] controls)
          {
               FlowLayoutPanel panel = new FlowLayoutPanel();
               panel.Dock = DockStyle.Fill;
               panel.FlowDirection = FlowDirection.TopDown;
               panel.Controls.AddRange(controls);

               UserControl view = new UserControl();
               view.Name = name;
               view.Controls.Add(panel);
               return view;
          }
     }
}
