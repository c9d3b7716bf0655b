/*
 * Lets a formatter serialize ProcessStartInfo through a surrogate: GetObjectData writes eight of
 * its properties under fixed names, and SetObjectData reads those names back into a new instance.
 * Both methods must agree on each key and its type, so a property added to one needs adding to the
 * other.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Runtime.Serialization;

namespace Velvotec.Libraries.Runtimes.Serialization
{
    public class ProcessStartInfoSurrogate : ISerializationSurrogate
    {
        public void GetObjectData(object anObject, SerializationInfo anInfo, StreamingContext aContext)
        {
            // The cast throws InvalidCastException if this surrogate is registered for some other
            // type.
            ProcessStartInfo aProcessStartInfo = (ProcessStartInfo)anObject;

            anInfo.AddValue("Arguments", aProcessStartInfo.Arguments);
            anInfo.AddValue("CreateNoWindow", aProcessStartInfo.CreateNoWindow);
            anInfo.AddValue("Domain", aProcessStartInfo.Domain);
            anInfo.AddValue("FileName", aProcessStartInfo.FileName);
            anInfo.AddValue("UserName", aProcessStartInfo.UserName);
            anInfo.AddValue("UseShellExecute", aProcessStartInfo.UseShellExecute);
            // Stored as the enum value; SetObjectData reads it back as a string and parses it by
            // name.
            anInfo.AddValue("WindowStyle", aProcessStartInfo.WindowStyle);
            anInfo.AddValue("WorkingDirectory", aProcessStartInfo.WorkingDirectory);
        }

        /// <summary>
        /// anObject and aSelector go unused; the formatter takes the returned new instance as the
        /// deserialized object.
        /// </summary>
        public object SetObjectData(object anObject, SerializationInfo anInfo, StreamingContext aContext, ISurrogateSelector aSelector)
        {
            // Each Get call throws SerializationException if its key is missing from the stream.
            string strArguments = anInfo.GetString("Arguments");
            bool bCreateNoWindow = anInfo.GetBoolean("CreateNoWindow");
            string strDomain = anInfo.GetString("Domain");
            string strFileName = anInfo.GetString("FileName");
            string strUserName = anInfo.GetString("UserName");
            bool bUseShellExecute = anInfo.GetBoolean("UseShellExecute");
            ProcessWindowStyle aWindowStyle = (ProcessWindowStyle)Enum.Parse(typeof(ProcessWindowStyle), anInfo.GetString("WindowStyle"));
            string strWorkingDirectory = anInfo.GetString("WorkingDirectory");

            ProcessStartInfo aProcessStartInfo = new ProcessStartInfo();

            aProcessStartInfo.Arguments = strArguments;
            aProcessStartInfo.CreateNoWindow = bCreateNoWindow;
            aProcessStartInfo.Domain = strDomain;
            aProcessStartInfo.FileName = strFileName;
            aProcessStartInfo.UserName = strUserName;
            aProcessStartInfo.UseShellExecute = bUseShellExecute;
            aProcessStartInfo.WindowStyle = aWindowStyle;
            aProcessStartInfo.WorkingDirectory = strWorkingDirectory;

            return aProcessStartInfo;
        }
    }
}
