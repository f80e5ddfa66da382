// Stand-in for the suite installer, which can't run here: it hands ObteTor's actions a COM
// dispatch object implementing ISuiteExtension, as the installer does, and prints the code
// that the action returns.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObteTor
{
    /// <summary>
    /// The installer's side of ISuiteExtension: properties and attributes kept in one Dictionary.
    /// </summary>
    public class SuiteHost : ISuiteExtension
    {
        private readonly Dictionary<String, String> properties = new Dictionary<String, String>();

        public String get_Attribute(String bstrName)
        {
            return get_Property(bstrName);
        }

        public void LogInfo(String bstr)
        {
            Console.WriteLine(bstr);
        }

        public String get_Property(String bstrName)
        {
            String value;
            return properties.TryGetValue(bstrName, out value) ? value : null;
        }

        public void set_Property(String bstrName, String bstrValue)
        {
            properties[bstrName] = bstrValue;
        }

        /// <summary>
        /// Hands out a new host as a COM object, the way the installer passes its dispatch object.
        /// </summary>
        public static object CreateDispatch()
        {
            return Marshal.GetTypedObjectForIUnknown(Marshal.GetIUnknownForObject(new SuiteHost()),
                Type.GetType("System.__ComObject"));
        }

        /// <summary>
        /// Creates ObteTor, calls the action named by the first argument and prints its code.
        /// </summary>
        public static int Main(string[] args)
        {
            object actions = new ObteTor();
            object code = actions.GetType().GetMethod(args[0]).Invoke(actions, new object[] { CreateDispatch() });
            Console.WriteLine(code);
            return 0;
        }
    }
}
