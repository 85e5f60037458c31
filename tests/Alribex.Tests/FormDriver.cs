using Alribex;
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Test helper and this assembly's entry point: starts the tray program through its own
/// Program.Main, then carries out on the UI thread the commands that a test writes to standard
/// input, one a line:
///   click NAME      clicks the menu item held in Form1's field NAME
///   open, close     opens or closes the tray menu
///   closewindow     closes the form as its window's close box does
///   menu            prints each menu item as "item NAME: TEXT (IMAGE)", IMAGE being the name of
///                   Form1's bitmap it shows, then "menu end"
///   answer BUTTON   prints the open message box as "message: TEXT", then presses BUTTON
/// Each balloon that the tray icon shows is printed as "balloon: TEXT".
/// </summary>
static class FormDriver
{
    static Form1 form;

    [STAThread]
    static void Main()
    {
        Console.OutputEncoding = new UTF8Encoding(false);
        new Thread(ReadCommands) { IsBackground = true }.Start();
        typeof(Form1).Assembly.EntryPoint.Invoke(null, null);
    }

    static FieldInfo Field(Type type, string name)
    {
        return type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
    }

    static Form[] Forms()
    {
        return (Form[])form.Invoke((Func<Form[]>)(() => Application.OpenForms.Cast<Form>().ToArray()));
    }

    static void ReadCommands()
    {
        while (form == null || !form.IsHandleCreated)
        {
            Thread.Sleep(50);
            form = Application.OpenForms.OfType<Form1>().FirstOrDefault();
        }
        NotifyIcon notifyIcon = (NotifyIcon)Field(typeof(Form1), "notifyIcon1").GetValue(form);
        notifyIcon.BalloonTipShown += (sender, e) => Console.WriteLine("balloon: " + Forms().Last().Text);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] command = line.Split(new[] { ' ' }, 2);
            form.BeginInvoke((Action)(() => Run(command[0], command.Length > 1 ? command[1] : null)));
        }
    }

    static void Run(string command, string argument)
    {
        ContextMenuStrip menu = (ContextMenuStrip)Field(typeof(Form1), "contextMenuStrip1").GetValue(form);
        switch (command)
        {
            case "click":
                ((ToolStripItem)Field(typeof(Form1), argument).GetValue(form)).PerformClick();
                break;
            case "open":
                menu.Show(Point.Empty);
                break;
            case "close":
                menu.Close();
                break;
            case "closewindow":
                form.Close();
                break;
            case "menu":
                foreach (ToolStripMenuItem item in menu.Items.OfType<ToolStripMenuItem>().SelectMany(item => new[] { item }.Concat(item.DropDownItems.OfType<ToolStripMenuItem>())))
                {
                    FieldInfo image = typeof(Form1).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).FirstOrDefault(field => item.Image != null && field.GetValue(form) == item.Image);
                    Console.WriteLine("item " + item.Name + ": " + item.Text + " (" + image?.Name + ")");
                }
                Console.WriteLine("menu end");
                break;
            case "answer":
                Form box = Application.OpenForms.Cast<Form>().Last();
                Console.WriteLine("message: " + Field(box.GetType(), "msgbox_text").GetValue(box));
                box.Controls.OfType<Button>().First(button => button.Text == argument).PerformClick();
                break;
        }
    }
}
