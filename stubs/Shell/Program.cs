// Stand-in for the CAB shell that hosts the module. It starts the shell form, which loads the
// module.
using System;
using System.Windows.Forms;

namespace UITestDemo.Shell
{
     public static class Program
     {
          [STAThread]
          public static void Main()
          {
               Application.Run(new ShellForm());
          }
     }
}
