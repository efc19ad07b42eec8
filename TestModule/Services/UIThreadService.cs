/*
 * Performs control actions for callers on other threads. Each public method calls Control.Invoke
 * with a private delegate, so the matching UIThread method runs synchronously on the thread that
 * owns the control's handle. Setting text and choosing a combo item also push the new value
 * through the first data binding. The message box helpers use user32 FindWindow, FindWindowEx and
 * PostMessage to locate a dialog and its button by caption and click it.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace UITestDemo.TestModule.Services
{
     public class UIThreadService : IUIThreadService
     {
          // finds window handle for window with caption
          [DllImport("user32.DLL", CharSet = CharSet.Auto)]
          private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

          // finds window handle for child control 
          [DllImport("user32.DLL", CharSet = CharSet.Auto)]
          private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

          /// <summary>
          /// Queues the message on the window's thread and returns without waiting for it to be
          /// handled.
          /// </summary>
          [DllImport("User32.dll")]
          private static extern Int32 PostMessage(IntPtr hWnd, UInt32 Msg, Int32 wParam, Int32 lParam);

          #region delegates

          /// <summary>
          /// These delegate types match the private UIThread methods, so Invoke can pass their
          /// arguments as an object array.
          /// </summary>
          private delegate void ClickButtonMethodInvoker(Button button);

          private delegate void SelectComboBoxItemMethodInvoker(ComboBox cmb, string item);

          private delegate void SetControlTextMethodInvoker(Control cntrl, string name);

          private delegate void ToolStripClickMethodInvoker(ToolStrip toolStrip, ToolStripItem toolStripItem);

          private delegate void TreeViewMethodInvoker(TreeView trv, TreeNode node);

          #endregion

          /// <summary>
          /// Click the toolstrip item
          /// </summary>
          /// <param name="toolStrip"></param>
          /// <param name="toolStripItem"></param>
          public void ClickToolStripItem(ToolStrip toolStrip, ToolStripItem toolStripItem)
          {
               // Invoke blocks until the click handler returns, including any modal box it shows,
               // which is why DeleteContactTest calls this from a background thread.
               toolStrip.Invoke(new ToolStripClickMethodInvoker(ClickToolStripItemUIThread), new object[] { toolStrip, toolStripItem });
          }

          /// <summary>
          /// Executed on UI thread
          /// </summary>
          /// <param name="toolStrip"></param>
          /// <param name="toolStripItem"></param>
          private void ClickToolStripItemUIThread(ToolStrip toolStrip, ToolStripItem toolStripItem)
          {
               toolStripItem.PerformClick();
          }

          /// <summary>
          /// Set control value
          /// </summary>
          /// <param name="cntrl"></param>
          /// <param name="value"></param>
          public void SetControlText(Control cntrl, string value)
          {
               cntrl.Invoke(new SetControlTextMethodInvoker(SetControlTextUIThread), new object[] { cntrl, value });
          }

          private void SetControlTextUIThread(Control cntrl, string value)
          {
               cntrl.Text = value;

               // update databinding to update source object
               if (cntrl.DataBindings.Count > 0)
               {
                    // Setting Text alone does not update the bound source until validation, so
                    // WriteValue pushes it now; only the first binding is written.
                    cntrl.DataBindings[0].WriteValue();
               }
          }

          public void ClickButton(Button button)
          {
               button.Invoke(new ClickButtonMethodInvoker(ClickButtonUIThread), new object[] { button });
          }

          private void ClickButtonUIThread(Button button)
          {
               button.PerformClick();
          }

          public void SelectTreeNode(TreeView trv, TreeNode node)
          {
               trv.Invoke(new TreeViewMethodInvoker(SelectTreeNodeUIThread), new object[] { trv, node });
          }

          private void SelectTreeNodeUIThread(TreeView trv, TreeNode node)
          {
               // Assigning SelectedNode raises the tree's selection events, as a user click would.
               trv.SelectedNode = node;
          }

          public void SelectComboBoxItem(ComboBox cmb, string item)
          {
               cmb.Invoke(new SelectComboBoxItemMethodInvoker(SelectComboBoxItemUIThread), new object[] { cmb, item });
          }

          void SelectComboBoxItemUIThread(ComboBox cmb, string item)
          {
               cmb.SelectedItem = item;

               // update databinding to update source object
               if (cmb.DataBindings.Count > 0)
               {
                    // The same write-back as in SetControlTextUIThread, applied after the
                    // selection changes.
                    cmb.DataBindings[0].WriteValue();                   
               }
          }

          #region messagebox utilities


          public IntPtr PointerToWindow(string windowCaption)
          {
               // A null class name matches any window class; the caption must match exactly.
               return FindWindow(null, windowCaption);
          }

          public IntPtr PointerToButton(IntPtr ptrToWindow, string buttonCaption)
          {
               // Searches the window's child windows, starting from the first, for the caption; an
               // ampersand accelerator is part of the caption, as in "&Yes".
               return FindWindowEx(ptrToWindow, IntPtr.Zero, null, buttonCaption);
          }

          public void ClickButton(IntPtr ptrToButton)
          {
               // Send a click_down and a click_up message to button given its pointer
               UInt32 WM_LBUTTONDOWN = 0x0201;
               UInt32 WM_LBUTTONUP = 0x0202;
               // Posting a press and then a release at client point 0,0 makes the button see a
               // click.
               PostMessage(ptrToButton, WM_LBUTTONDOWN, 0, 0);
               PostMessage(ptrToButton, WM_LBUTTONUP, 0, 0);
               // Processes messages waiting in the calling thread's queue before returning.
               Application.DoEvents();
          }

          #endregion
     }
}
