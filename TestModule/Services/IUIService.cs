/*
 * Declares the name-based test driver that UIService implements. Overloads take workspace, view
 * and control names, or a Control already found, locate the target, and pass the action to the UI
 * thread service. In UIService, lookups that fail throw UITestException.
 */
using System.Windows.Forms;

namespace UITestDemo.TestModule.Services
{
     /// <summary>
     /// Service used to Run UI tests.
     /// </summary>
     public interface IUIService
     {
          Control GetControl(string workSpaceName);
          Control GetControl(string workSpaceName, string name);
          /// <summary>
          /// Finds the view inside the workspace first, then the named control inside that view.
          /// </summary>
          Control GetControl(string workSpaceName, string view, string name);
          Control GetControl(Control parent, string name);
          
          void ClickToolStripItem(string workSpaceName, string toolStripName, string name);

          void SetControlText(string workSpaceName, string view, string name, string value);
          void SetControlText(Control parent, string name, string value);
          void SetControlText(Control cntrl, string value);

          void ClickButton(string workSpaceName, string view, string name);
          void ClickButton(Control parent, string name);

          void SelectTreeNode(string workSpaceName, string treeViewName, string value);
          void SelectTreeNode(TreeView trv, string name);
          void SelectTreeNode(TreeView trv, TreeNode node);

          void SelectComboBoxItem(string workSpaceName, string view, string name, string item);

          /// <summary>
          /// Finds a top-level window by its caption and clicks its button by caption, for message
          /// boxes outside the workspaces.
          /// </summary>
          void DismissDialog(string windowCaption, string buttonCaption);
     }
}
