using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace UITestDemo.TestModule.Services
{
     /// <summary>
     /// Service that works with references by name so that UI can be tested without direct references to its controls.
     /// </summary>
     public class UIService : IUIService, IDisposable
     {
          /// <summary>
          /// Delay in milliseconds between lookup attempts; with 5 attempts a lookup gives up after
          /// about 5 seconds.
          /// </summary>
          private const int SLEEP_INTERVAL = 1000;

          #region delegates

           private delegate void MethodInvokerWithOneParam(Control cntrl);
           private delegate void MethodInvokerWithTwoParams(Control cntrl, string name);
           private delegate void TreeViewMethodInvoker(TreeView trv, TreeNode node);
         
          #endregion

          #region private non-public fields

          private WorkItem _workItem;
          private IUIThreadService _uiThreadService;

          #endregion

          #region Service Dependencies

          /// <summary>
          /// Contains the instance of the service required by the Module.
          /// This object is allocated on demand here by the ObjectBuilder 
          /// and the library containing the required class must be 
          /// specified in the build. The Root WorkItem contain an instance 
          /// that is shared by all modules that specify the ServiceDependency.
          /// </summary>
          [ServiceDependency]
          public WorkItem WorkItem
          {
               // Always keeps the root WorkItem, so workspace lookups search the shell's
               // workspaces and not only this module's.
               set { _workItem = value.RootWorkItem; }
          }

          /// <summary>
          /// Contains the instance of the service required by the Module.
          /// This object is allocated on demand here by the ObjectBuilder 
          /// and the library containing the required class must be 
          /// specified in the build. The Root WorkItem contain an instance 
          /// that is shared by all modules that specify the ServiceDependency.
          /// </summary>
          [ServiceDependency]
          public IUIThreadService UIThreadService
          {
               set { _uiThreadService = value; }
          }
          #endregion

          public Control GetControl(string workSpaceName)
          {
               // allow up to 5s to look for control that could be loaded at anytime 
               // by a second thread.
               int countDown = 5;
               Control cntrl = null;
               while (cntrl == null && (countDown > 0))
               {
                    cntrl = (Control)_workItem.Workspaces.Get(workSpaceName);

                    if (cntrl == null)
                    {
                        System.Threading.Thread.Sleep(SLEEP_INTERVAL);
                    }
                    countDown--;
               }

               if (cntrl == null)
                    throw new UITestException(string.Format("Not able to find Workspace: {0}", workSpaceName));

               return cntrl;
          }

          public Control GetControl(string workSpaceName, string name)
          {
               Control viewControl = GetControl(workSpaceName);
               if (viewControl == null)
                    return null;

               // allow up to 5s to look for control that could be loaded at anytime
               // by a second thread.
               int countDown = 5;
               Control[] controls = null;
               while (((controls == null) || (controls.Length == 0)) && (countDown > 0))
               {
                    // Passing true searches all nested controls, and the first match by Name is
                    // the one used.
                    controls = viewControl.Controls.Find(name, true);
                    if ((controls == null) || (controls.Length == 0))
                        System.Threading.Thread.Sleep(SLEEP_INTERVAL);

                    countDown--;
               }

               if ((controls == null) || (controls.Length == 0))
                    throw new UITestException(string.Format("Not able to find control: {0}", name));

               // If several controls share the name, the first found wins.
               return controls[0];
          }

          public Control GetControl(string workSpaceName, string view, string name)
          {
               Control viewControl = GetControl(workSpaceName, view);
               if (viewControl != null)
                    return GetControl(viewControl, name);
               else
                    return null;
          }

          /// <summary>
          /// Searches only once, with no retry, so the control must already exist under the parent.
          /// </summary>
          public Control GetControl(Control parent, string name)
          {
               Control[] controls = parent.Controls.Find(name, true);
               if ((controls == null) || (controls.Length == 0))
                    throw new UITestException(string.Format("Not able to find control: {0}", name));

               return controls[0];
          }


          public void ClickToolStripItem(string workSpaceName, string toolStripName, string name)
          {
               Control cntrl = GetControl(workSpaceName, toolStripName);

               if (cntrl != null)
               {
                    // The cast throws InvalidCastException if the named control is not a
                    // ToolStrip.
                    ToolStrip toolStrip = (ToolStrip)cntrl;
                    // Items are looked up by their Name key, not by their display text.
                    if (toolStrip.Items.ContainsKey(name))
                         _uiThreadService.ClickToolStripItem(toolStrip, toolStrip.Items[name]);
                    else
                         throw new UITestException(string.Format("Cannot find ToolStripButton {0}", name));
               }
          }

          private void ClickToolStripItemUIThread(Control cntrl, string name)
          {
               ToolStrip toolStrip = (ToolStrip)cntrl;
               ToolStripItem toolStripItem = toolStrip.Items[name];
               toolStripItem.PerformClick();
          }

          public void SetControlText(string workSpaceName, string view, string name, string value)
          {
               Control cntrl = GetControl(workSpaceName, view, name);

               if (cntrl != null)
                    SetControlText(cntrl, value);
          }

          public void SetControlText(Control parent, string name, string value)
          {
               Control cntrl = GetControl(parent, name);

               if (cntrl != null)
                    _uiThreadService.SetControlText(cntrl, value);
          }

          public void SetControlText(Control cntrl, string value)
          {
               _uiThreadService.SetControlText(cntrl, value);
          }

          public void ClickButton(string workSpaceName, string view, string name)
          {
               // Waits for the view, but the button inside it is looked up only once, with no
               // retry.
               Control cntrl = GetControl(workSpaceName, view);

               if (cntrl != null)
                    ClickButton(cntrl, name);
          }

          public void ClickButton(Control parent, string name)
          {
               Control cntrl = GetControl(parent, name);

               if (cntrl != null)
                    _uiThreadService.ClickButton((Button)cntrl);
          }

          public void SelectTreeNode(string workSpaceName, string treeViewName, string value)
          {
               Control cntrl = GetControl(workSpaceName, treeViewName);

               if (cntrl != null)
                    SelectTreeNode((TreeView)cntrl, value);
          }

          public void SelectTreeNode(TreeView trv, string name)
          {
               TreeNode node = FindNode(trv, name);
               if (node == null)
                    throw new UITestException(string.Format("Cannot find TreeNode: {0}", name));

               _uiThreadService.SelectTreeNode(trv, node);
          }

          /// <summary>
          /// Searches top-level nodes only, matches the exact Text, and returns the first match;
          /// child nodes are never searched.
          /// </summary>
          private TreeNode FindNode(TreeView trv, string name)
          {
               foreach (TreeNode node in trv.Nodes)
               {
                    if (node.Text == name)
                         return node;
               }

               return null;
          }

          public void SelectTreeNode(TreeView trv, TreeNode node)
          {
               _uiThreadService.SelectTreeNode(trv, node);
          }

          /// <summary>
          /// Select combobox item given its name, the view's name and the workspace's name.
          /// </summary>
          /// <param name="workSpaceName"></param>
          /// <param name="view"></param>
          /// <param name="name"></param>
          /// <param name="item"></param>
          public void SelectComboBoxItem(string workSpaceName, string view, string name, string item)
          {
               Control cntrl = GetControl(workSpaceName, view, name);

               if (cntrl != null)
                    _uiThreadService.SelectComboBoxItem((ComboBox)cntrl, item);
          }


          // utilities for dismissing message box or dialog
          public void DismissDialog(string windowCaption, string buttonCaption)
          {
               // If the dialog has not appeared yet, this fails at once without retrying, so the
               // caller must wait for it first.
               IntPtr ptrToWindow = _uiThreadService.PointerToWindow(windowCaption);
               if (ptrToWindow == IntPtr.Zero)
                    throw new UITestException(string.Format("Not able to find MessageBox: {0}", windowCaption));

               IntPtr ptrToButton = _uiThreadService.PointerToButton(ptrToWindow, buttonCaption);
               if (ptrToButton == IntPtr.Zero)
                    throw new UITestException(string.Format("Not able to find MessageBox button: {0}", buttonCaption));

               // The click is posted, so the dialog may still be open when this method returns.
               _uiThreadService.ClickButton(ptrToButton);
          }

          public void Dispose()
          {
          }
     }
}
