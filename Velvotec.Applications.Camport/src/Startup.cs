/*
 * Program entry: sets up Windows Forms, routes UI-thread exceptions and session end to Manager,
 * then reads the command-line switches and a folder path. If arguments were given and another
 * process already exists, it sends the path and "/auto" to that instance over an IPC remoting
 * channel and exits. Otherwise it opens its own channel, so later launches can reach it, and calls
 * Manager.Start. Client and server build the same channel name from Manager.ApplicationName in
 * lower case, with "debugging" added under /debugging, so debugging and normal instances use
 * separate channels.
 */
using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Lifetime;
using Velvotec.Libraries;
using Velvotec.Libraries.Collections;
using Velvotec.Libraries.Runtimes.Remoting;
using Velvotec.Applications.Camport.Data;

namespace Velvotec.Applications.Camport
{

public static class Startup
{
    /// <summary>
    /// Fixed at false, so a launch with no arguments exits when another process already exists.
    /// </summary>
    static private bool allowSomeInstances
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Fixed at true; if false, sendMessage and makeChannel return at once and no IPC takes place.
    /// </summary>
    static private bool supportAsyncArguments
    {
        get
        {
            return true;
        }
    }

    static public CamportSettingData Settings
    {
        get
        {
            return Manager.Settings;

        }
    
    }

    [System.STAThread()]
    static public void Main(string[] someArguments)
    {
        //:WindowsのVista化:
        System.Windows.Forms.Application.EnableVisualStyles();
        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);


	System.Windows.Forms.Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs anArgument)
	{
	    Manager.ShowExceptionMessage(anArgument.Exception);
	};
        // On logoff or shutdown the settings are written, then pending window messages are
        // processed.
        Microsoft.Win32.SystemEvents.SessionEnding += delegate(object e, Microsoft.Win32.SessionEndingEventArgs aa)
        {
	    Manager.Settings.Save();
	    System.Windows.Forms.Application.DoEvents();
        };


        var arguments = new List<string>(someArguments);

        string arg = "";
        // Switches match case-insensitively; every other argument overwrites arg, so only the last
        // plain argument is kept. Example: "D:\Photos /auto" sets arg to "D:\Photos" and enables
        // automation.
        foreach (var a in arguments)
        {
	    if (a.ToLower() == "/debugging")
	    {
	        Manager.IsDebugging = true;
	    }
	    else if (a.ToLower() == "/resetsettings")
	    {
	        // The reset is saved before the Load below, which then runs on the reset settings.
	        Manager.Settings.Reset();
	        Manager.Settings.Save();
	    }
	    else if (a.ToLower() == "/auto")
	    {
	        Manager.EnabledAutomation = true;
	    }
	    else
	    {
	        arg = a;
	    }
	}


        {

            //{多重起動チェックの判定を行うもの（返答を処理するもの）
            var messages = new List<string>();

            // The path goes first, even when empty, so the receiver sets the folder before "/auto"
            // starts an import.
            messages.Add(arg);
            if (Manager.EnabledAutomation) messages.Add("/auto");
            //}



	    // Settings load before a folder argument is applied, so the saved folder does not replace it.
	    Manager.Settings.Load();

	    // Any argument, even a lone switch, takes this branch, where a running instance is always
	    // reused whatever allowSomeInstances says.
	    if (arguments.HasItem)
	    {

	        if (ExistsProcess())
	        {
	            sendMessage(messages);
	            return;
	        }

	        // The channel is opened before Start so launches made while this instance runs can
	        // reach it.
	        makeChannel();

	        // An empty or blank arg, when only switches were given, leaves the loaded folder as it
	        // is.
	        if (!arg.IsEmptyByTrimmed())
	        {
	            //:パラメータパスを指定する:
	            Manager.SetSourceDicrectoryPath(arg);
	        }

	        Manager.Start();

	    }
	    else
	    {

	        //:多重起動チェック:
	        if (!allowSomeInstances && ExistsProcess()) return;

	        makeChannel();

	        //:初期起動処理:
	        Manager.Start();

	    }
        }

    }

    static private void sendMessage(List<string> someArguments)
    {
        if (!supportAsyncArguments) return;

        IpcClientChannel c = new IpcClientChannel();
        ChannelServices.RegisterChannel(c, false);
        string s = "";

        if (Manager.IsDebugging)
        {
	    s = "ipc://" + Manager.ApplicationName.ToLower() + "debugging" + "/message";

        }
        else
        {
	    s = "ipc://" + Manager.ApplicationName.ToLower() + "/message";
        }


        // GetObject only creates a proxy; the first Send is the first real call to the other
        // process.
        RemoteMessage m = (RemoteMessage)System.Activator.GetObject(typeof(RemoteMessage), s);

        foreach (var message in someArguments)
        {
	    m.Send(message);

        }

    }

    static private void makeChannel()
    {
        if (!supportAsyncArguments) return;

        // Zero lease times give remoting objects an unlimited lifetime, so the RemoteMessage
        // published below stays reachable while the process runs; these must be set before
        // Marshal.
        LifetimeServices.LeaseTime = TimeSpan.Zero;
        LifetimeServices.RenewOnCallTime = TimeSpan.Zero;



        string name = "";

        if (Manager.IsDebugging)
        {
	    name = Manager.ApplicationName.ToLower() + "debugging";

        }
        else
        {
	    name = Manager.ApplicationName.ToLower();
        }

        IpcServerChannel c = new IpcServerChannel(name.ToLower());

        ChannelServices.RegisterChannel(c, false);

        RemoteMessage m = new RemoteMessage();
        // Published under the URI "message", which with the channel name forms the address
        // sendMessage connects to.
        System.Runtime.Remoting.RemotingServices.Marshal(m, "message", typeof(RemoteMessage));



        // Messages arrive on a remoting thread; the window is reached on its own thread. Before the
        // window exists (a version offer still shown) the message is applied directly, and the
        // window's Shown handler takes the folder and runs an "/auto" import.
        m.RecivedMessage += delegate(string aMessage)
        {
	    if (!Manager.MainForm.IsHandleCreated)
	    {
	        if (aMessage.ToLower().StartsWith("/auto")) Manager.EnabledAutomation = true;
	        else Manager.SetSourceDicrectoryPath(aMessage);
	        return;
	    }
	    // BeginInvoke queues the work onto the UI thread without waiting, so the sending process
	    // is not held up; queued messages run in arrival order.
	    Manager.MainForm.BeginInvoke((System.Windows.Forms.MethodInvoker)delegate
	    {
	    if (aMessage.ToLower().StartsWith("/auto"))
	    {
	        Manager.EnabledAutomation = true;
	        // The path message arrives before "/auto", so Execute runs on the folder it just set.
	        Manager.MainForm.Execute();
	    }
	    else
	    {
	        Manager.SetSourceDicrectoryPath(aMessage);
	    } 
	    });
        };
    }

    static private bool ExistsProcess()
    {
        return Velvotec.Libraries.StringExtender.IsExistsAtProcess(Manager.ApplicationName);
    }



}
}
